/*
 * Tests of the dragon demo scene. Each test loads it through Scene(), which first lets a quarter
 * second of simulated time pass so start-up code has run. The tests then drive components
 * directly: they send trigger messages, invoke the animation-control methods by reflection and set
 * nav-mesh destinations. After advancing Host time, they check animator parameters, layer weights
 * and positions.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class DragonSceneTests : SceneTest
{
    /// <summary>
    /// Loads the scene by name and runs 0.25 s so the first frames have passed, then returns the
    /// handle exposed as Scenes.dragonScene.
    /// </summary>
    static Scenes.DragonScene Scene()
    {
        Scenes.Load("DragonScene");
        Host.Run(0.25f);
        return Scenes.dragonScene;
    }

    [Fact]
    public void OnlyAPlayerMountsTheDragon()
    {
        var d = Scene();
        // A collider on an untagged object stands for anyone other than the player. It must leave
        // the human visible, the rider hidden and "mount" unset.
        var stranger = Scenes.Obj("Stranger").AddComponent<Collider>();
        d.mount.gameObject.SendMessage("OnTriggerEnter", stranger);
        Assert.True(d.human.activeSelf);
        Assert.False(d.dragonRider.activeSelf || d.dragonAnimator.GetBool("mount"));
        // The human's own collider does mount: the human is hidden, the rider, camera and canvas
        // are shown, and "mount" is set.
        d.mount.gameObject.SendMessage("OnTriggerEnter", d.human.GetComponent<Collider>());
        Assert.False(d.human.activeSelf);
        Assert.True(d.dragonRider.activeSelf && d.demoCamera.activeSelf && d.demoCanvas.activeSelf);
        Assert.True(d.dragonAnimator.GetBool("mount"));
    }

    [Fact]
    public void AnimationControlSetsEachTriggerAndFliesTheDragon()
    {
        var d = Scene();
        // These names are kept out of the sweep: the lifecycle and helper methods, plus the two
        // state switches that are checked on their own below.
        string[] other = { "Start", "Update", "CheckEndOfClip", "SwitchToFlying", "SwitchToGround" };
        // Reflection collects the public, parameterless, void instance methods declared on the
        // control itself. The count of 30 pins that set, so adding or removing an action fails the
        // test.
        var methods = typeof(dragon_animationControl).GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
            .Where(m => m.GetParameters().Length == 0 && m.ReturnType == typeof(void) && !other.Contains(m.Name)).ToList();
        Assert.Equal(30, methods.Count);
        foreach (var method in methods)
        {
            method.Invoke(d.control, null);
            // Each parameter is the method name with a lower-case first letter, e.g. HeadFire1
            // gives "headFire1". The method name is the assertion message, so a failure names the
            // action.
            Assert.True(d.dragonAnimator.GetBool(char.ToLower(method.Name[0]) + method.Name.Substring(1)), method.Name);
            Host.Frame(1 / 32f);
        }

        d.control.SwitchToFlying();
        Assert.True(d.dragonAnimator.GetBool("flyIdle"));
        // One second into flight the height must be mid-climb, between 1.5 and 2.5. By three
        // seconds it is exactly 5, and landing brings it back to 0 within three more seconds.
        Host.Run(1);
        Assert.InRange(d.dragon.transform.position.y, 1.5f, 2.5f);
        Host.Run(2);
        Assert.Equal(5, d.dragon.transform.position.y);
        d.control.SwitchToGround();
        Assert.True(d.dragonAnimator.GetBool("idle"));
        Host.Run(3);
        Assert.Equal(0, d.dragon.transform.position.y);
    }

    [Fact]
    public void HeadLayerBlendsInAndStopsAtTheEndOfItsClip()
    {
        var d = Scene();
        // HeadFire1 raises the weight of layer 1 over two seconds. Playing FlyIdle on that layer
        // lets it fall to about zero, and FireBreath afterwards does not lift it within a second.
        d.control.HeadFire1();
        Host.Run(1);
        float weight = d.dragonAnimator.GetLayerWeight(1);
        Assert.InRange(weight, 0.5f, 1);
        Host.Run(1);
        Assert.True(d.dragonAnimator.GetLayerWeight(1) > weight);
        d.dragonAnimator.Play("Head Layer.FlyIdle", 1);
        Host.Run(3);
        Assert.InRange(d.dragonAnimator.GetLayerWeight(1), 0, 0.01f);
        d.dragonAnimator.Play("Head Layer.FireBreath", 1);
        Host.Run(1);
        Assert.InRange(d.dragonAnimator.GetLayerWeight(1), 0, 0.01f);
    }

    [Fact]
    public void WalkerFollowsTheNavMeshAgentToItsDestination()
    {
        var d = Scene();
        // The walker heads for the mount. After one second locomotion is 4.5 and z is -6.5; after
        // two, the human stands at (0,0,-3) with locomotion back at 1.
        d.walker.SetNavMeshDestination(d.mount.transform);
        Host.Run(1);
        Assert.Equal(4.5f, d.humanAnimator.GetFloat("locomotion"), 3);
        Assert.Equal(-6.5f, d.human.transform.position.z, 2);
        Host.Run(1);
        Assert.Equal(new Vector3(0, 0, -3), d.human.transform.position);
        Assert.Equal(1, d.humanAnimator.GetFloat("locomotion"));
    }
}
