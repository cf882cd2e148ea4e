// The example: does Unity's part for a player's short session on the stand-in engine of stubs/.
// It loads the scenes (built in Scenes.cs), runs frames, and delivers what the engine would: the
// player's clicks, the joystick and the physics contacts. Each step prints what the game's own
// classes made of it.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

static class Program
{
    /// <summary>
    /// Pads the step to 28 characters, left-aligned, so the results line up in one column; a longer
    /// step is printed whole and pushes its result to the right.
    /// </summary>
    static void Say(string step, string result) => Console.WriteLine($"{step,-28} {result}");

    /// <summary>
    /// Lists only pieces whose own active flag is set. activeSelf ignores the parents, so a hidden
    /// Male or Female root does not hide its pieces here; no shown piece gives an empty result.
    /// </summary>
    static string Shown(GameObject[] pieces) => string.Join(",", pieces.Where(p => p.activeSelf).Select(p => p.name));

    /// <summary>
    /// Prints the shown hairs of both sexes, then the shown faces, then each body's skin material
    /// name. A body whose renderer has no material yet prints "-".
    /// </summary>
    static string Rider(Scenes.Rider r) =>
        $"{Shown(r.hairsMale.Concat(r.hairsFemale).ToArray())} | {Shown(r.faceMale.Concat(r.faceFemale).ToArray())} | " +
        $"skin {r.maleBody.GetComponent<SkinnedMeshRenderer>().material?.name ?? "-"} / {r.femaleBody.GetComponent<SkinnedMeshRenderer>().material?.name ?? "-"}";

    /// <summary>
    /// Uses the Animator's GetBool as the filter; in the stub it reads true for each trigger set
    /// with SetTrigger. The result is the set triggers among the given names, in the order given.
    /// </summary>
    static string Triggers(Animator a, params string[] names) => string.Join(",", names.Where(a.GetBool));

    static void Main()
    {
        // This first use of Scenes runs its static constructor before Load's body. The sceneLoaded
        // handler is therefore in place before LoadScene raises the event, and Scenes.menu is set
        // by the time Load returns.
        Scenes.Load("MenuScene");
        Host.Run(0.25f);
        var m = Scenes.menu;
        Say("menu loaded", $"scene {SceneManager.GetActiveScene().name}, buttons shown: {m.buttons.activeSelf}");

        m.rider.Begin();
        Host.Run(0.25f);
        Say("rider editor opened", $"menu shown: {m.menu.activeSelf}; rider {GameScript.character.Sex}: {Rider(m.model)}");
        m.rider.SetMale();
        m.rider.OnNextHead();
        m.rider.OnNextHead();
        m.rider.OnPreviousFace();
        m.rider.OnNextSkin();
        m.rider.OnNextHairColor();
        Say("rider edited", $"{Rider(m.model)}; hair colour {m.model.hairsMale[2].GetComponent<SkinnedMeshRenderer>().material.name}");
        // Moves the camera off the pose that MenuScript.Start stored, which is (0, 2, -10) as
        // BuildMenu placed it, so the printed position shows whether Done put it back.
        m.camera.transform.position = new Vector3(5, 1, 0);
        m.rider.Done();
        // These are the keys GameScript.LoadCharacter reads back below.
        Say("Done pressed", $"saved sex={PlayerPrefs.GetString("sex")} head={PlayerPrefs.GetInt("head")} face={PlayerPrefs.GetInt("face")} " +
            $"skin={PlayerPrefs.GetInt("skin")} hairColor={PlayerPrefs.GetInt("hairColor")}; editor shown: {m.editor.activeSelf}; camera back at {m.camera.transform.position}");
        // Builds a fresh Character from the saved values. GameScript.character, by contrast, was
        // loaded once, at the first use of GameScript.
        var c = GameScript.LoadCharacter();
        Say("rider read back", $"{c.Sex} hair {c.Hair} face {c.Face} skin {c.SkinColor} hair colour {c.HairColor}");

        m.buttons.SetActive(false);
        m.chooser.SetVisible();
        Host.Run(0.25f);
        Say("mission chooser opened", $"mission 1 locked: {m.mission1.locked.activeSelf}, mission 2 locked: {m.mission2.locked.activeSelf}");
        m.chooser.Next();
        m.chooser.Previous();
        Say("next, previous", $"page 1 shown: {m.choser1.activeSelf}, page 2 shown: {m.choser2.activeSelf}");
        m.chooser.Back();
        Say("back", $"buttons shown: {m.buttons.activeSelf}, page 1 shown: {m.choser1.activeSelf}");
        // Opens the chooser the same way as before, so that the mission buttons can be clicked.
        m.buttons.SetActive(false);
        m.chooser.SetVisible();
        // SendMessage stands in for the player's click on the button. This mission has numberOfLvl
        // 2 and sceneName "2", and every entry of GameScript.levels is still zero stars.
        m.mission2.gameObject.SendMessage("OnClick");
        Say("locked mission clicked", $"scene {SceneManager.GetActiveScene().name}");
        m.mission1.gameObject.SendMessage("OnClick");
        Host.Run(1.5f);
        // Scenes.level is set only when a scene whose name starts with "level " loads. It stays
        // null if the click loaded no such scene.
        var l = Scenes.level;
        Say("open mission clicked", $"scene {SceneManager.GetActiveScene().name}");
        Say("rider on the dragon", Rider(l.model));

        // The stub's axis stays at 1 until it is set again. IsTouched is called where the
        // on-screen joystick would report a touch.
        ETCInput.SetAxis("Vertical", 1);
        l.drake.IsTouched();
        Say("joystick forward", $"triggers {Triggers(l.animator, "fly", "flyBackward", "flyIdle")}");
        Host.Frame(1 / 32f);
        ETCInput.SetAxis("Vertical", 0);
        l.drake.IsNotTouched();
        Say("joystick released", $"triggers {Triggers(l.animator, "fly", "flyBackward", "flyIdle")}");

        l.shooting.Shoot();
        l.shooting.Shoot();
        // The fireball prefab carries the tag "Projectile". Indexing [0] below throws if no
        // fireball was found.
        var fireballs = GameObject.FindGameObjectsWithTag("Projectile");
        Say("fire pressed twice", $"fireballs {fireballs.Length}, velocity {fireballs[0].GetComponent<Rigidbody>().velocity}, triggers {Triggers(l.animator, "flyBreathFire")}");
        var fireball = fireballs[0];
        // The one fireball reaches all four targets: the tree and the minion as a Collision, the
        // villager and the animal as the fireball's Collider, matching the message each handler
        // takes.
        l.tree.gameObject.SendMessage("OnCollisionEnter", new Collision(fireball));
        l.villager.gameObject.SendMessage("OnTriggerEnter", fireball.GetComponent<Collider>());
        l.animal.gameObject.SendMessage("OnTriggerEnter", fireball.GetComponent<Collider>());
        l.minion.gameObject.SendMessage("OnCollisionEnter", new Collision(fireball));
        Host.Run(1);
        l.shooting.LongFire();
        // 72 frames of 1/32 s make 2.25 s of long fire. Each frame the minion gets OnTriggerStay
        // with the mouth's collider, as the engine sends it each step while the two overlap.
        for (int i = 0; i < 72; i++)
        {
            l.minion.gameObject.SendMessage("OnTriggerStay", l.mouth.GetComponent<Collider>());
            Host.Frame(1 / 32f);
        }
        l.shooting.EndLongFire();
        Host.Run(2);
        // The leaves' red channel shows whether the tree changed its leaf colour from the white it
        // was built with. The animal counts as dead only while "die" is the last clip its
        // Animation played.
        Say("targets hit", $"trees {l.game.destroyedTrees}, villagers {l.game.destroyedVilligers}, minions {l.game.destroyedMinions}; " +
            $"minion health {l.minion.health}, leaves {l.tree.leaves.GetComponent<Renderer>().material.color.r}, animal {(l.animal.GetComponent<Animation>().IsPlaying("die") ? "dead" : "alive")}");

        // The barrel sits at (3, 0, 0). The stub's AddExplosionForce changes its velocity only if
        // it lies within the explosion's radius.
        l.specials.firstSpecial();
        Host.Run(1);
        Say("special used", $"barrel pushed to {l.barrel.velocity}, cooldown fill {l.radius1.GetComponent<UISprite>().fillAmount:0.00}, second button there: {l.special2 != null}");

        l.pause.Pausee();
        // Time.time is noted before the paused run. The two differences printed below show how far
        // game time moved while paused and after resuming.
        float paused = Time.time;
        Host.Run(1);
        Say("paused", $"time scale {Time.timeScale}, time moved {Time.time - paused}, pause menu shown: {l.pause.mainCanvas.activeSelf}");
        l.pause.Resume();
        Host.Run(1);
        // This difference spans both runs since the pause, the paused one and the resumed one.
        Say("resumed", $"time scale {Time.timeScale}, time moved {Time.time - paused}");

        // The stub's Advertisement is always ready here, and each Show adds one to shown, so the
        // count tells how many of the two requests reached Show.
        Reklamy.reklam();
        Reklamy.reklam();
        Say("ads asked twice", $"ads shown {Advertisement.shown}");

        // LoadScene destroys every root object not kept by DontDestroyOnLoad. A Reklamy.instance
        // that is still set shows the ads object survived.
        Scenes.Load("DragonScene");
        Host.Run(0.25f);
        var d = Scenes.dragonScene;
        Say("dragon scene loaded", $"ads kept: {Reklamy.instance != null}");
        // The human starts at (0, 0, -10) and the mount trigger sits at (0, 0, -3). An agent
        // walking straight there at 3.5 per second covers the 7 units in 2 s: about z -8.25 after
        // 0.5 s, and arrived after the next 3 s.
        d.walker.SetNavMeshDestination(d.mount.transform);
        Host.Run(0.5f);
        Say("walking to the dragon", $"at {d.human.transform.position}, locomotion {d.humanAnimator.GetFloat("locomotion"):0.0}");
        Host.Run(3);
        Say("at the dragon", $"at {d.human.transform.position}, locomotion {d.humanAnimator.GetFloat("locomotion"):0.0}");
        // Arriving does not raise the trigger by itself; the human's collider is delivered to the
        // mount here.
        d.mount.gameObject.SendMessage("OnTriggerEnter", d.human.GetComponent<Collider>());
        Say("mounted", $"walker shown: {d.human.activeSelf}, rider shown: {d.dragonRider.activeSelf}, triggers {Triggers(d.dragonAnimator, "mount")}");
        d.control.SwitchToFlying();
        Say("fly pressed", $"triggers {Triggers(d.dragonAnimator, "flyIdle")}");
        // dragonHeight climbs at 2 per second, so once its goal is the flying height of 5, the
        // climb from 0 takes 2.5 s and these 3 s are enough.
        Host.Run(3);
        Say("flying", $"dragon height {d.dragon.transform.position.y:0.0}");
        d.control.HeadFire1();
        Host.Run(0.5f);
        Say("head fire", $"head layer weight {d.dragonAnimator.GetLayerWeight(1):0.00}");
        // Sets layer 1's state to FlyIdle; the stub's GetCurrentAnimatorStateInfo(1).IsName
        // reports that state to the control.
        d.dragonAnimator.Play("Head Layer.FlyIdle", 1);
        Host.Run(2);
        Say("head clip ended", $"head layer weight {d.dragonAnimator.GetLayerWeight(1):0.00}");
        // The descent from 5 back to the ground height of 0, at 2 per second, takes 2.5 s of these
        // 3.
        d.control.SwitchToGround();
        Host.Run(3);
        Say("landed", $"dragon height {d.dragon.transform.position.y:0.0}");
    }
}
