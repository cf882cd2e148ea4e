/*
 * Tests of small scene components, each added to bare objects made with Scenes.Obj. They cover
 * props shown by distance, light flicker, rotation, random sounds, timed hiding, a sign facing the
 * camera and HUD text for chat participants. Each test advances Host time and checks active state,
 * transforms or audio.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PropsTests : SceneTest
{
    [Fact]
    public void PropShowsOnlyNearTheDragon()
    {
        // The prop sits 100 from the dragon. It is hidden at 0.5 s and shown by 1.25 s, then
        // hidden again a second after the dragon moves to z=-30, 130 away.
        var dragon = Scenes.Obj("Dragon", tag: "Dragon");
        var prop = Scenes.Obj("Prop");
        prop.transform.position = new Vector3(0, 0, 100);
        prop.AddComponent<zapniPrefab>();
        Host.Run(0.5f);
        Assert.False(prop.activeSelf);
        Host.Run(0.75f);
        Assert.True(prop.activeSelf);
        dragon.transform.position = new Vector3(0, 0, -30);
        Host.Run(1);
        Assert.False(prop.activeSelf);
    }

    [Fact]
    public void DistanceBoundsOfTheNearAndFarPieces()
    {
        // With the player at the origin only the far piece shows. At z=20 both show, and at z=-30
        // neither does.
        var player = Scenes.Obj("Player", tag: "Player");
        var near = Scenes.Obj("Near");
        var far = Scenes.Obj("Far");
        far.transform.position = new Vector3(0, 0, 50);
        var pieces = Scenes.Obj("Pieces").AddComponent<zapniPrefabDva>();
        pieces.BlizkyObjekt = near;
        pieces.VzdalenyObjekt = far;
        Host.Run(1.25f);
        Assert.True(far.activeSelf && !near.activeSelf);
        player.transform.position = new Vector3(0, 0, 20);
        Host.Run(1);
        Assert.True(far.activeSelf && near.activeSelf);
        player.transform.position = new Vector3(0, 0, -30);
        Host.Run(1);
        Assert.False(far.activeSelf || near.activeSelf);

        // At z=-20 the dragon is 120 from the prop, which stays shown, so the hiding distance lies
        // between 120 and 130.
        var dragon = Scenes.Obj("Dragon", tag: "Dragon");
        var prop = Scenes.Obj("Prop");
        prop.transform.position = new Vector3(0, 0, 100);
        prop.AddComponent<zapniPrefab>();
        Host.Run(1.25f);
        dragon.transform.position = new Vector3(0, 0, -20);
        Host.Run(1);
        Assert.True(prop.activeSelf);
    }

    [Fact]
    public void LightFlickersWithinItsBounds()
    {
        // Over 20 frames the intensity stays within [1.5, 1.85] and takes more than ten distinct
        // values.
        var light = Scenes.Obj("Light").AddComponent<Light>();
        light.gameObject.AddComponent<LightFlicker>();
        var seen = new HashSet<float>();
        for (int i = 0; i < 20; i++)
        {
            Host.Frame(1 / 32f);
            Assert.InRange(light.intensity, 1.5f, 1.85f);
            seen.Add(light.intensity);
        }
        Assert.True(seen.Count > 10);
    }

    [Fact]
    public void RotateTurnsAtItsRate()
    {
        var spinner = Scenes.Obj("Spinner").AddComponent<Rotate>();
        // Turning at 90 degrees per second about y for one second takes forward from +z to +x.
        spinner.axis = new Vector3(0, 1, 0);
        spinner.rate = 90;
        Host.Run(1);
        Vector3 forward = spinner.transform.TransformDirection(Vector3.forward);
        Assert.Equal(1, forward.x, 3);
        Assert.Equal(0, forward.z, 3);
    }

    [Fact]
    public void RandomSoundPlaysOneOfItsClips()
    {
        // On its first frame the component puts one of the clips on the source and plays it.
        var clips = Enumerable.Range(0, 3).Select(i => new AudioClip { name = "sound " + i }).ToArray();
        var speaker = Scenes.Obj("Speaker");
        var audio = speaker.AddComponent<AudioSource>();
        speaker.AddComponent<RandomSound>().zvuky = clips;
        Host.Frame(1 / 32f);
        Assert.Contains(audio.clip, clips);
        Assert.True(audio.isPlaying);
    }

    [Fact]
    public void HideAfterItsTimeOnEachEnable()
    {
        var hint = Scenes.Obj("Hint");
        // The hint is still shown at 2 s and hidden by 2.5 s. Re-enabled, it hides again within
        // 2.5 s, so the timer restarts on each enable.
        hint.AddComponent<timeHide>();
        Host.Run(2);
        Assert.True(hint.activeSelf);
        Host.Run(0.5f);
        Assert.False(hint.activeSelf);
        hint.SetActive(true);
        Host.Run(2.5f);
        Assert.False(hint.activeSelf);
    }

    [Fact]
    public void SignTurnsTowardTheDragonsCamera()
    {
        var l = Level();
        var sign = Scenes.Obj("Sign");
        // With the level loaded, the sign at (10,3,-8) ends up facing -x, with forward z at 0.
        sign.transform.position = new Vector3(10, 3, -8);
        sign.AddComponent<lookTargetY>();
        Host.Run(0.125f);
        Vector3 forward = sign.transform.TransformDirection(Vector3.forward);
        Assert.Equal(-1, forward.x, 3);
        Assert.Equal(0, forward.z, 3);
    }

    [Fact]
    public void HudTextFollowsItsCharacter()
    {
        var root = Scenes.Obj("HUD root");
        root.AddComponent<HUDRoot>();
        var manager = Scenes.Obj("Chat").AddComponent<ChatManager>();
        // The HUDText component sits on a child of the prefab.
        var prefab = Host.Prefab(Scenes.Obj("HUD text"));
        Scenes.Obj("Text", prefab).AddComponent<HUDText>();
        var villager = Scenes.Obj("Villager");
        villager.transform.position = new Vector3(1, 2, 3);
        var participant = villager.AddComponent<ChatParticipant>();
        participant.prefab = prefab;
        Host.Run(0.125f);
        // The spawned text sits two levels under the HUD root, at the villager's position, and the
        // participant is registered with the manager.
        Assert.Same(root.transform, participant.hudText.transform.parent.parent);
        Assert.Equal(villager.transform.position, participant.hudText.transform.position);
        Assert.Contains(participant, manager.participants);

        // With the root destroyed, a new participant is gone after one frame.
        Object.Destroy(root);
        var alone = Scenes.Obj("Alone").AddComponent<ChatParticipant>();
        Host.Frame(1 / 32f);
        Assert.False(alone);
    }
}
