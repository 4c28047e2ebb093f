using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BarrierTests : Play
{
    /// <summary>
    /// Matches only direct children, so a ring's blocks are found through each pivot's transform,
    /// not the ring's.
    /// </summary>
    static List<GameObject> Blocks(Transform parent) =>
        Engine.Objects.Where(g => g.name == "Block(Clone)" && g.transform.parent == parent).ToList();

    [Fact]
    public void The_linear_barrier_lays_its_blocks_between_the_limits_and_switches_its_holes_on_its_timer()
    {
        Start("Scenes/Level0");
        var barrier = Find("Barrier").GetComponent<MASTER_Barrier>();
        var pool = Blocks(barrier.transform);
        // The pool holds 36 blocks, but only the first 9 form the 3 by 3 grid; the other 27 stay
        // inactive.
        Assert.Equal(36, pool.Count);
        for (int i = 0; i < 9; i++)
        {
            // Column is i % 3 and row is i / 3, so i = 4 gives x = -2.75 + 2.75 = 0 and y = -1 -
            // 1.25 = -2.25.
            Near(new Vector3(-2.75f + 2.75f * (i % 3), -1 - 1.25f * (i / 3), 0), pool[i].transform.position);
            Near(new Vector3(2.5f, 1, 0.5f), pool[i].transform.localScale);
        }
        Assert.All(pool.Skip(9), block => Assert.False(block.activeSelf));

        for (int switches = 0; switches < 5; switches++)
        {
            // The cast truncates, so one extra frame makes sure the timer has run out. For
            // example, a 1 s timer at a deltaTime of 0.02 s gives 51 frames.
            Engine.Frame((int)(barrier.timer / Time.deltaTime) + 1);
            // After every switch, between one and four of the nine blocks are holes.
            Assert.InRange(pool.Take(9).Count(block => !block.activeSelf), 1, 4);
            Assert.All(pool.Skip(9), block => Assert.False(block.activeSelf));
        }

        // Away from the origin, the blocks still lie between the limits.
        Engine.Load("Scenes/Level0");
        Find("Barrier").transform.position = new Vector3(1, 2, 0);
        Engine.Frame();
        // The first block keeps its offset from the barrier: (-2.75, -1, 0) plus (1, 2, 0).
        Near(new Vector3(-1.75f, 1, 0), Blocks(Find("Barrier").transform)[0].transform.position);
    }

    [Theory]
    [InlineData("Barrier", "blockPrefab")]
    [InlineData("Barrier", "leftLimit")]
    [InlineData("Ring", "rightLimit")]
    public void A_barrier_without_a_block_or_a_limit_deactivates_itself(string barrier, string field)
    {
        Engine.Load("Scenes/Level0");
        var script = Find(barrier).GetComponent<MASTER_Barrier>();
        // The field is cleared by reflection before the first frame, so the barrier's start-up
        // sees the null.
        typeof(MASTER_Barrier).GetField(field).SetValue(script, null);
        Engine.Frame();
        Assert.False(script.gameObject.activeSelf);
        Assert.Empty(Blocks(script.transform));
    }

    [Fact]
    public void The_ring_lays_each_row_of_blocks_around_its_own_pivot_which_waits_then_turns()
    {
        Start("Scenes/Level0");
        var ring = Find("Ring").transform;
        // Pivots 0 to 2 are active with three blocks each; pivots 3 to 5 stay inactive and empty.
        for (int row = 0; row < 6; row++)
        {
            var pivot = Find("Pivot " + row);
            var blocks = Blocks(pivot.transform);
            Assert.Equal(row < 3, pivot.activeSelf);
            Assert.Equal(row < 3 ? 3 : 0, blocks.Count);
            var angles = blocks.Select(b => b.transform.position - ring.position).Select(d =>
            {
                Assert.Equal(3, System.MathF.Sqrt(d.x * d.x + d.z * d.z), 3);
                // Each row lies 0.75 lower than the one above, so row 2 sits at -1.25 - 1.5 =
                // -2.75 from the ring.
                Assert.Equal(-1.25f - 0.75f * row, d.y, 3);
                // Negating z makes the angle grow the same way as a positive rotation about y,
                // since that rotation takes +x toward -z.
                return Signed(System.MathF.Atan2(-d.z, d.x) * 180 / Mathf.PI);
            });
            // The third block, at 240 degrees, reads as -120 once Signed maps it into -180..180.
            Assert.Equal(row < 3 ? new[] { 0f, 120, -120 } : new float[0], angles.Select(a => (float)System.Math.Round(a)));
        }

        var first = Find("Pivot 0").transform;
        // The pivot is still unturned after 99 frames and has turned after 200 more.
        Engine.Frame(99);
        Assert.Equal(0, Signed(first.rotation.eulerAngles.y), 3);
        Engine.Frame(200);
        Assert.NotEqual(0, Signed(first.rotation.eulerAngles.y), 3);

        // Raised, the ring still lays its top row under its top limit.
        Engine.Load("Scenes/Level0");
        Find("Ring").transform.position += Vector3.up;
        Engine.Frame();
        Assert.Equal(-0.25f, Blocks(Find("Pivot 0").transform)[0].transform.position.y, 3);
    }

    [Fact]
    public void A_spin_speeds_up_within_a_second_or_so_ends_in_a_stop_and_the_next_spin_turns_the_other_way()
    {
        Start("Scenes/Bus");
        var pivot = new GameObject("Pivot").AddComponent<MASTER_Barrier_Rotation>().transform;
        var spins = new List<int>();
        int still = 0, rising = 0;
        float last = 0, lastStep = 0;
        // The loop is capped at 12000 frames so a pivot that never spins three times ends the loop
        // instead of hanging.
        for (int frame = 0; frame < 12000 && spins.Count < 3; frame++)
        {
            Engine.Frame();
            // Signed wraps the per-frame change, so crossing from 359 to 0 degrees reads as a
            // small step, not -359.
            float step = Signed(pivot.rotation.eulerAngles.y - last);
            last = pivot.rotation.eulerAngles.y;
            bool faster = System.Math.Abs(step) > System.Math.Abs(lastStep) + 1e-4f;
            lastStep = step;
            if (System.Math.Abs(step) < 1e-4f)
            {
                still++;
                continue;
            }
            // This is the first moving frame after a stop, which must have lasted 100 to 110
            // frames. If the pivot moved on the very first frame, spins would stay empty and Last
            // would throw.
            if (still > 0)
            {
                Assert.InRange(still, 100, 110);
                spins.Add(System.Math.Sign(step));
                rising = 0;
            }
            // The step's sine reaches 0.99 at 1.43 rad, which takes at most 1.43 / 1.5 s.
            if (faster)
            {
                // rising counts the frames within one spin on which the step grew; there can be at
                // most 60 of them.
                Assert.InRange(++rising, 1, 60);
            }
            Assert.Equal(spins.Last(), System.Math.Sign(step));
            still = 0;
        }
        // Spin directions alternate: for example +1, -1, +1.
        Assert.Equal(new[] { spins[0], -spins[0], spins[0] }, spins);
    }
}
