/*
 * Tests the Level0 play against the monument's parts. They cover the weapon's aim, throw and
 * reload, balls sticking to blocks or parts, the red flash, and lives lost to hits and to the J
 * key. They also check that lifeless parts fall, go and let the Bus scene load, and they cover the
 * flag swing, the lava fade and the self-destruct timer. HeldBall and Parts read the current state
 * from the scene, and every wait is a fixed count of frames run through Engine.Frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
    // The monument's top part is at the screen's centre; its bottom part is 116 pixels lower.
    const float X = 400, TopY = 300, BottomY = 196;

    /// <summary>
    /// Returns null while the player holds no ball, between a throw and the reload.
    /// </summary>
    static Transform HeldBall(GameObject player) =>
        Engine.Objects.Where(g => g.name == "LavaBall(Clone)").Select(g => g.transform).FirstOrDefault(t => t.parent == player.transform);

    static Monument[] Parts() => Find("Monument").GetComponent<MainMonument>().parts;

    [Fact]
    public void The_weapon_aims_at_the_mouse_throws_its_held_ball_and_reloads()
    {
        Start("Scenes/Level0");
        var player = Find("Player");
        var weapon = player.GetComponent<ITEM_Weapon>();
        var animator = player.GetComponent<Animator>();
        Engine.MoveMouse(X, TopY);
        Engine.Frame();
        var aim = Find("Part 2").transform.position - player.transform.position;
        // 18.11077 is the length of the aim vector in this scene, so the quotient is the unit
        // direction the player must face.
        Near(aim / 18.11077f, player.transform.forward);
        var ball = HeldBall(player);
        Assert.False(ball.GetComponent<SphereCollider>().enabled);

        Click(X, TopY);
        Assert.Null(ball.parent);
        Assert.True(ball.GetComponent<SphereCollider>().enabled);
        Assert.True(animator.GetBool("isThrowing"));
        Vector3 start = ball.position;
        Engine.Frame(10);
        // The ball flies straight along the player's forward: 10 frames of deltaTime at
        // projectileSpeed.
        Near(start + player.transform.forward * (weapon.projectileSpeed * 10 * Time.deltaTime), ball.position);

        // 41 frames after the click, which counts the click's own frame, the throw flag is off and
        // no ball is held yet.
        Engine.Frame(31);
        Assert.False(animator.GetBool("isThrowing"));
        Assert.Null(HeldBall(player));
        Engine.Frame(59);
        Assert.NotNull(HeldBall(player));
        // Counting the click's frame, the thrown ball lasts 249 frames and is destroyed within the
        // next 2.
        Engine.Frame(148);
        Assert.True(ball);
        Engine.Frame(2);
        Assert.False(ball);

        // At 100 frames a second every other frame runs no physics step; a click on one still throws.
        Engine.FrameTime = Engine.Step / 2;
        Click(X, TopY);
        Assert.True(animator.GetBool("isThrowing"));
    }

    [Fact]
    public void A_ball_sticks_to_the_barrier_block_or_the_part_it_reaches_and_the_part_flashes_red_and_loses_a_life()
    {
        Start("Scenes/Level0");
        var player = Find("Player");
        var ball = HeldBall(player);
        Click(X, BottomY);
        var barrier = Find("Barrier").transform;
        // These blocks are switched on after the click's frame, so the ball is already in flight
        // when the row closes.
        foreach (var block in Engine.Objects.Where(g => g.name == "Block(Clone)" && g.transform.parent == barrier).Take(9).ToList())
        {
            block.SetActive(true);
        }
        for (int i = 0; i < 100 && !ball.parent; i++)
        {
            Engine.Frame();
        }
        Assert.Equal("Block(Clone)", ball.parent.name);
        Assert.Equal(barrier, ball.parent.parent);

        var part = Parts()[2];
        // The part's only child with a MeshRenderer is the red flash.
        var red = Engine.Objects.Single(g => g.transform.parent == part.transform && g.GetComponent<MeshRenderer>()).GetComponent<MeshRenderer>();
        // This wait gives the weapon time to reload before the second throw.
        Engine.Frame(100);
        ball = HeldBall(player);
        Click(X, TopY);
        // Frames run until the top part, which starts at 3 lives, is hit.
        for (int i = 0; i < 200 && part.life_ == 3; i++)
        {
            Engine.Frame();
        }
        Assert.Equal(2, part.life_);
        Assert.True(red.enabled);
        // The flash stays on for the hit frame and 11 more frames, and is off on the next one.
        Engine.Frame(11);
        Assert.True(red.enabled);
        Engine.Frame();
        Assert.False(red.enabled);
        Assert.Equal(part.transform, ball.parent);
        // A ball stuck to a part loses its Rigidbody.
        Assert.Null(ball.GetComponent<Rigidbody>());

        Press(KeyCode.J);
        // J takes one life from each part: 3, 3 and 2 become 2, 2 and 1.
        Assert.Equal(new[] { 2, 2, 1 }, Parts().Select(p => p.life_));
        Press(KeyCode.K);
        Assert.All(Parts(), p => Assert.True(p.GetComponent<Rigidbody>().useGravity));
    }

    [Fact]
    public void Parts_at_no_life_fall_and_go_and_the_spinning_monument_then_loads_the_bus_map()
    {
        Start("Scenes/Level0");
        var monument = Find("Monument");
        var parts = Parts();
        var red = Engine.Objects.Single(g => g.transform.parent == parts[0].transform && g.GetComponent<MeshRenderer>());
        // The flash uses the shared static material, which is the same instance the Assets object
        // holds.
        Assert.Same(AssetsManagerScript.transparentMaterialSh_, red.GetComponent<MeshRenderer>().material);
        Assert.Same(Find("Assets").GetComponent<AssetsManagerScript>().transparentMaterial_, AssetsManagerScript.transparentMaterialSh_);
        float turn = monument.transform.rotation.eulerAngles.y;
        Engine.Frame();
        // The monument turns 3 degrees each frame.
        Assert.Equal(3, Signed(monument.transform.rotation.eulerAngles.y - turn), 2);

        // Three presses take every part from 3 lives to 0.
        for (int i = 0; i < 3; i++)
        {
            Press(KeyCode.J);
        }
        float height = parts[0].transform.position.y;
        Engine.Frame(10);
        Assert.All(parts, p => Assert.False(p.GetComponent<Rigidbody>().isKinematic));
        Assert.True(parts[0].transform.position.y < height);
        Engine.Frame(245);
        Assert.Equal("Scenes/Bus", Engine.Scene);
    }

    [Fact]
    public void A_part_goes_only_5_s_after_its_life_ran_out_and_the_bus_map_waits_for_every_part()
    {
        Start("Scenes/Level0");
        var parts = Parts();
        // With two parts at 1, one J press empties those two and leaves the top part at 2.
        parts[0].life_ = parts[1].life_ = 1;
        Press(KeyCode.J);
        // Counting the press's frame, the emptied parts are still there after 250 frames and gone
        // within 3 more.
        Engine.Frame(249);
        Assert.True(parts[0]);
        Engine.Frame(3);
        Assert.False(parts[0]);
        Assert.False(parts[1]);

        // The Bus scene waits because the top part still has a life.
        Engine.Frame(100);
        Assert.Equal("Scenes/Level0", Engine.Scene);
        Press(KeyCode.J);
        Press(KeyCode.J);
        // The bus map loads within 250 to 254 frames of the last press, once the last part is
        // gone.
        Engine.Frame(249);
        Assert.Equal("Scenes/Level0", Engine.Scene);
        Engine.Frame(4);
        Assert.Equal("Scenes/Bus", Engine.Scene);
    }

    [Fact]
    public void The_flag_swings_the_lava_fades_between_black_and_white_and_a_self_destruct_waits_its_timer()
    {
        Start("Scenes/Level0");
        var flag = Find("Flag").GetComponent<LerpRotation>();
        var lava = Assert.Single(Engine.Objects, g => g.name == "Lava(Clone)");
        Near(Vector3.zero, lava.transform.position);
        // dark starts at 1 and bright at 0, so the first reading sets each bound.
        float low = 0, high = 0, dark = 1, bright = 0;
        for (int i = 0; i < 100; i++)
        {
            // The angle is read before each frame, so the starting angle counts too.
            float z = Signed(flag.transform.localEulerAngles.z);
            low = System.Math.Min(low, z);
            high = System.Math.Max(high, z);
            Engine.Frame();
            float red = lava.GetComponent<Renderer>().material.color.r;
            dark = System.Math.Min(dark, red);
            bright = System.Math.Max(bright, red);
        }
        Assert.Equal(flag.minAngle, low, 2);
        Assert.Equal(flag.maxAngle, high, 2);
        // Over 100 frames, the red channel comes within 0.05 of both black and white.
        Assert.InRange(dark, 0, 0.05f);
        Assert.InRange(bright, 0.95f, 1);

        lava.AddComponent<SCRIPT_SelfDestruct>();
        // The self-destruct waits 250 frames and destroys the object on the next one.
        Engine.Frame(250);
        Assert.True(lava);
        Engine.Frame();
        Assert.False(lava);
    }
}
