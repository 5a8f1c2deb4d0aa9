// The start: the engine's part. Build stands in for the scene file.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game scene in code and drives it one text command at a time, with one status line per
/// command.
/// </summary>
public static class Example {

    /// <summary>
    /// Reads commands from standard input until the input ends or Application.quitRequested is set,
    /// and prints each command's status line.
    /// </summary>
    public static void Main()
    {
        // Engine.Load keeps Build as its builder, so a frame that ends with a scene load clears
        // the scene and calls Build again.
        Engine.Load(Build);
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null) Console.WriteLine(Run(line));
    }

    /// <summary>
    /// Each new GameObject adds itself to Engine.scene. Every reference the game scripts need is
    /// wired here before the first frame runs their Start methods.
    /// </summary>
    public static void Build()
    {
        // The tag lets the Game property find this object again after a reload; the lookup also
        // requires the object to be active.
        var ui = new GameObject("Game") { tag = "Game" };
        var game = ui.AddComponent<Game>();
        game.scoretxt = new GameObject("Score").AddComponent<Text>();
        game.scoretxt.text = "0";
        game.restartPanel = new GameObject("RestartPanel");
        // Run reports game over exactly when this panel is active.
        game.restartPanel.SetActive(false);
        game.scoretxt2 = new GameObject("PanelScore").AddComponent<Text>();
        game.highscoretxt = new GameObject("PanelHighscore").AddComponent<Text>();
        Camera.main = new GameObject("Main Camera").AddComponent<Camera>();
        Camera.main.orthographicSize = 5;
        // AddComponent returns the Renderer, and its gameObject leads back to the new object so
        // that Background can be added to it as well.
        new GameObject("Background").AddComponent<Renderer>().gameObject.AddComponent<Background>();
        new GameObject("Ground").AddComponent<Renderer>().gameObject.AddComponent<Background>();
        var birdy = new GameObject("Birdy") { tag = "Birdy" };
        birdy.AddComponent<Rigidbody2D>();
        birdy.AddComponent<Collider2D>();
        birdy.AddComponent<PlayerScript>().jumpForce = 5;
        var destroyer = new GameObject("Destroyer");
        // Frame treats any pipe at x <= -10 as touching the Destroyer.
        destroyer.transform.position = new Vector3(-10, 0, 0);
        destroyer.AddComponent<Collider2D>();
        destroyer.AddComponent<DestroyerScript>();
        var pipe = new GameObject("Pipe");
        // Outside the scene, Engine.Frame never runs this object's behaviours and AllPipes never
        // lists it. Instantiate still copies its components into each clone.
        Engine.scene.Remove(pipe); // a prefab is an asset
        pipe.AddComponent<Pipes>();
        pipe.AddComponent<Pipe>();
        pipe.AddComponent<Collider2D>();
        var spawner = new GameObject("Spawner").AddComponent<Spawner>();
        spawner.game = ui;
        spawner.pipe = pipe;
    }

    /// <summary>
    /// These are looked up on every use because a reload replaces all scene objects, so a stored
    /// reference would point at the old scene.
    /// </summary>
    public static Game Game => GameObject.FindGameObjectWithTag("Game").GetComponent<Game>();
    public static GameObject Birdy => GameObject.FindGameObjectWithTag("Birdy");
    public static GameObject Find(string name) => Engine.scene.Find(g => g.name == name);

    // Runs one command and returns the status line.
    public static string Run(string command)
    {
        var birdy = Birdy;
        // This is the pipe nearest Birdy along x, or null when there are no pipes, and then pass
        // and hit do nothing.
        var pipe = AllPipes().OrderBy(p => Math.Abs(p.transform.position.x - birdy.transform.position.x)).FirstOrDefault();
        // Only the first word chooses an action. An empty or unknown command just runs the single
        // frame below.
        switch (command.Split(' ')[0])
        {
            // Frame clears keyDown, so the press lasts one frame and the release (keyUp) falls on
            // the frame below. A press therefore takes two frames.
            case "space": Input.keyDown = KeyCode.Space; Frame(); Input.keyUp = KeyCode.Space; break;
            case "click": Input.mouseDown = true; break;
            // The loop runs one frame fewer than the rounded count, and the frame below adds the
            // last one. For example, "wait 1" gives 1 / 0.02 = 50, which is 49 frames here plus 1.
            case "wait": for (var i = Math.Round(float.Parse(command.Substring(5)) / Time.deltaTime); i > 1; i--) Frame(); break;
            case "pass": if (pipe != null) Engine.Send(pipe, "OnTriggerEnter2D", birdy.GetComponent<Collider2D>()); break;
            case "hit": if (pipe != null) Engine.Send(pipe, "OnCollisionEnter2D", new Collision2D { gameObject = birdy }); break;
            case "restart": Game.restartGame(); break;
            case "quit": Game.quitGame(); break;
        }
        // Every command ends with one frame, so one-frame input such as click is read and cleared
        // here.
        Frame();
        var game = Game;
        if (game.restartPanel.activeSelf) return $"game over: score {game.scoretxt2.text}, highscore {game.highscoretxt.text}";
        // Positions are shown with at most two decimals, for example "(10.6, -1)".
        var pipes = string.Join(" ", AllPipes().Select(p => $"({p.transform.position.x:0.##}, {p.transform.position.y:0.##})"));
        var velocity = Birdy.GetComponent<Rigidbody2D>().velocity.y;
        var offset = Find("Background").GetComponent<Renderer>().material.GetTextureOffset("_MainTex").x;
        return $"score {game.scoretxt.text}, pipes [{pipes}], velocity {velocity}, background {offset:0.###}";
    }

    /// <summary>
    /// Only clones in the scene count; the prefab was taken out of the scene in Build.
    /// </summary>
    public static GameObject[] AllPipes() => Engine.scene.Where(g => g.GetComponent<Pipes>() != null).ToArray();

    // One frame; a pipe that has reached the Destroyer touches it, both ways.
    static void Frame()
    {
        Engine.Frame();
        var destroyer = Find("Destroyer");
        // AllPipes returns an array, so pipes destroyed by these messages do not disturb the loop.
        foreach (var pipe in AllPipes().Where(p => p.transform.position.x <= destroyer.transform.position.x))
        {
            // The pipe gets a trigger with the Destroyer's collider, and the Destroyer gets a
            // collision naming the pipe, in that order.
            Engine.Send(pipe, "OnTriggerEnter2D", destroyer.GetComponent<Collider2D>());
            Engine.Send(destroyer, "OnCollisionEnter2D", new Collision2D { gameObject = pipe });
        }
    }
}
