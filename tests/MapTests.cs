/*
 * Tests the comic scene and the bus map. In the comic, the camera pans at z = -10 while the comic
 * bus drives out to its bpoint and back, and then the Bus scene loads. On the map, BusTrack moves
 * the bus one stop per D or Right press and back on A or Left, tilts it, keeps the camera over it,
 * and loads that stop's level when Space is pressed.
 */
using UnityEngine;
using Xunit;

public class MapTests : Play
{
    [Fact]
    public void The_comic_pans_point_to_point_then_loads_the_bus_map_while_its_bus_drives_back_and_forth()
    {
        Start("1");
        var camera = Camera.main.transform;
        var bus = Find("Comic Bus").GetComponent<MoveBus>();
        // farthest starts at -4 so that any x the bus reaches replaces it.
        float farthest = -4;
        int frames = 1;
        for (; frames < 101; frames++)
        {
            Assert.Equal(-10, camera.position.z);
            Engine.Frame();
            farthest = System.Math.Max(farthest, bus.transform.position.x);
        }
        Near(new Vector3(8, 0, -10), camera.position, 0.1f);
        // The farthest point the bus reached matches bpoint at height -3.
        Near(bus.bpoint.position, new Vector3(farthest, -3, 0), 0.01f);
        Assert.True(bus.transform.position.x < 0);

        for (; Engine.Scene == "Scenes/Comic"; frames++)
        {
            Engine.Frame();
        }
        Assert.Equal("Scenes/Bus", Engine.Scene);
        // frames counts Start's frame as frame 1, so the Bus scene loads after 199 to 203 frames.
        Assert.InRange(frames, 199, 203);
    }

    [Fact]
    public void The_bus_drives_stop_to_stop_tilting_under_the_camera_and_Space_enters_that_stop_s_level()
    {
        Start("Scenes/Bus");
        var track = Find("Bus").GetComponent<BusTrack>();
        Near(track.pathPositions[0].transform.position, track.transform.position);

        Press(KeyCode.D);
        // One leg takes at most 1 / busSpeed frames; for example, busSpeed 0.05 gives 21 frames.
        Engine.Frame((int)(1 / track.busSpeed) + 1);
        Near(track.pathPositions[1].transform.position, track.transform.position);
        Near(new Vector3(track.transform.position.x, track.transform.position.y, -10), Camera.main.transform.position);
        for (int i = 0; i < 130; i++)
        {
            // While standing at a stop, the bus tilts within ±10 degrees.
            Assert.InRange(Signed(track.transform.rotation.eulerAngles.z), -10.01f, 10.01f);
            Engine.Frame();
        }

        Press(KeyCode.Space);
        Assert.Equal("Scenes/Level1", Engine.Scene);
    }

    [Fact]
    public void The_bus_never_leaves_either_end_and_ignores_keys_while_it_moves()
    {
        Start("Scenes/Bus");
        var track = Find("Bus").GetComponent<BusTrack>();
        // At stop 0, a move to the left does nothing.
        Press(KeyCode.LeftArrow);
        Engine.Frame(60);
        Near(track.pathPositions[0].transform.position, track.transform.position);

        Press(KeyCode.RightArrow);
        Press(KeyCode.RightArrow);
        // The second Right and the A come while the bus is still moving, so it ends at stop 1.
        Press(KeyCode.A);
        Engine.Frame(60);
        Near(track.pathPositions[1].transform.position, track.transform.position);

        Press(KeyCode.D);
        Engine.Frame(60);
        Press(KeyCode.D);
        Engine.Frame(60);
        Near(track.pathPositions[2].transform.position, track.transform.position);
        Press(KeyCode.Space);
        // The level number follows the stop's index.
        Assert.Equal("Scenes/Level2", Engine.Scene);
    }
}
