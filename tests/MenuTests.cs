/*
 * Tests the main menu. The menu lays out a quad and a text for each of its three buttons, swaps
 * the text font to MEH while the mouse hovers, and flies the camera 0.15 along z per frame after a
 * click. Only once the camera reaches VALORES.Limit does it load the comic or quit; Credits
 * instead waits for Escape. CARGACHACA, found by the "fuente" tag, supplies the shared material
 * and both fonts.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    // The buttons Play, Credits and Quit stand at these screen pixels in the menu's set-up.
    const float X = 400, PlayY = 416, CreditsY = 300, QuitY = 184;

    [Fact]
    public void The_menu_lays_out_a_quad_and_a_text_for_each_entry()
    {
        Start("0");

        Near(new Vector3(-3, 0, VALORES.cameraZ), Camera.main.transform.position);
        var chaca = GameObject.FindGameObjectWithTag("fuente").GetComponent<CARGACHACA>();
        string[] strings = { "Play", "Credits", "Quit" };
        for (int n = 1; n <= 3; n++)
        {
            var quad = Find("Boton" + n);
            // The buttons sit at y = 2, 0 and -2 for n = 1, 2 and 3.
            Near(new Vector3(-3, 4 - 2 * n, 0), quad.transform.position);
            Near(new Vector3(4.3f, 1, 0), quad.transform.localScale);
            // Every quad shares the single material instance that CARGACHACA holds.
            Assert.Same(chaca.material, quad.GetComponent<Renderer>().material);
            var text = Find("Texto " + n).GetComponent<TextMesh>();
            Assert.Equal(strings[n - 1], text.text);
            Assert.Same(chaca.BABY, text.font);
        }
    }

    [Fact]
    public void Hovering_a_button_shows_its_text_in_MEH_until_the_mouse_leaves()
    {
        Start("0");
        var chaca = GameObject.FindGameObjectWithTag("fuente").GetComponent<CARGACHACA>();
        var text = Find("Texto 2").GetComponent<TextMesh>();

        Engine.MoveMouse(X, CreditsY);
        Engine.Frame();
        // Index 1 is the second button, Credits. Its TextStatus is 1 while the mouse hovers over
        // it.
        Assert.Equal(1, MenuOptions.BotonesDeMenu[1].TextStatus);
        Assert.Same(chaca.MEH, text.font);

        // (10, 10) lies off every button.
        Engine.MoveMouse(10, 10);
        Engine.Frame();
        Assert.Same(chaca.BABY, text.font);
    }

    /// <summary>Nothing chosen takes effect before the camera reaches VALORES.Limit.</summary>
    static void FlyToTheLimit(string scene)
    {
        float z = Camera.main.transform.position.z;
        while (Camera.main.transform.position.z < VALORES.Limit)
        {
            Assert.Equal(scene, Engine.Scene);
            Assert.False(Engine.Quit);
            Engine.Frame();
            // The step is a fixed 0.15 per frame, not scaled by deltaTime.
            Assert.Equal(z + 0.15f, Camera.main.transform.position.z, 3);
            z += 0.15f;
        }
    }

    [Fact]
    public void Play_flies_the_camera_to_the_limit_then_loads_scene_1()
    {
        Start("0");
        Click(X, PlayY);

        FlyToTheLimit("Scenes/Menu");
        // The scene changes on the first frame after the limit is reached.
        Engine.Frame();
        Assert.Equal("Scenes/Comic", Engine.Scene);
    }

    [Fact]
    public void Credits_shows_the_credits_lowers_the_camera_and_Escape_quits_at_the_limit()
    {
        Start("0");
        var chaca = GameObject.FindGameObjectWithTag("fuente").GetComponent<CARGACHACA>();
        Click(X, CreditsY);
        Assert.True(chaca.ACTIVATETHISSHIT.activeSelf);
        var lerp = Camera.main.GetComponent<LerpCamera>();
        Assert.True(lerp.enabled);
        Assert.Equal(1.95f, Camera.main.transform.position.y, 3);
        Engine.Frame();
        // The credits lower the camera by 0.3 per second, scaled by deltaTime.
        Assert.Equal(1.95f - 0.3f * Time.deltaTime, Camera.main.transform.position.y, 3);

        FlyToTheLimit("Scenes/Menu");
        // Frames past the limit do not quit; only Escape does.
        Engine.Frame(5);
        Assert.False(Engine.Quit);
        Press(KeyCode.Escape);
        Assert.True(Engine.Quit);
        Assert.False(lerp.enabled);
        // Quitting disables the camera's lerp and empties the world.
        Assert.Empty(Engine.Objects);
    }

    [Fact]
    public void Quit_flies_the_camera_to_the_limit_then_quits()
    {
        Start("0");
        Click(X, QuitY);

        FlyToTheLimit("Scenes/Menu");
        // As with Play, the quit comes on the first frame after the limit.
        Engine.Frame();
        Assert.True(Engine.Quit);
    }
}
