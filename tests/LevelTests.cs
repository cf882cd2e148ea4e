/*
 * Tests of the first level, covering the rider's saved look, flight input, fireballs and long
 * fire, specials and their cooldowns, and how targets react to fire and projectiles. They also
 * cover explosions, pause and ads. Two helpers feed the targets: Fire starts long fire and returns
 * the mouth collider that acts as the fire contact, and Shot shoots and returns the last object
 * tagged "Projectile". Tests hand these to trees, villagers, animals and minions through
 * SendMessage, faking collisions and trigger contacts. They then advance simulated time through
 * Host to check timed effects.
 */
using System.Linq;
using FluffyUnderware.Curvy;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests : SceneTest
{
    /// <summary>
    /// Long fire enables the mouth collider, so the returned collider is what targets receive as
    /// the flame.
    /// </summary>
    static Collider Fire(Scenes.Level l)
    {
        l.shooting.LongFire();
        return l.mouth.GetComponent<Collider>();
    }

    static GameObject Shot(Scenes.Level l)
    {
        l.shooting.Shoot();
        // The last tagged object is taken as the one just fired; Last() throws if there are none.
        return GameObject.FindGameObjectsWithTag("Projectile").Last();
    }

    [Fact]
    public void RiderOnTheDragonShowsTheSavedChoices()
    {
        // Preferences are written first and the character is loaded again, because the base
        // constructor already loaded it before these values existed.
        PlayerPrefs.SetString("sex", "male");
        PlayerPrefs.SetInt("head", 2);
        PlayerPrefs.SetInt("face", 1);
        PlayerPrefs.SetInt("skin", 2);
        PlayerPrefs.SetInt("hairColor", 3);
        GameScript.character = GameScript.LoadCharacter();
        var l = Level();
        Assert.Equal(l.dragon, GameScript.dragon);
        // Hair 2 and face 1 are shown and index 0 of each is hidden. Body and face share skin
        // material 2, and the hair uses hair colour 3.
        Assert.True(l.model.hairsMale[2].activeSelf && l.model.faceMale[1].activeSelf);
        Assert.False(l.model.hairsMale[0].activeSelf || l.model.faceMale[0].activeSelf);
        Assert.Same(Scenes.skinMale[2], l.model.maleBody.GetComponent<SkinnedMeshRenderer>().material);
        Assert.Same(Scenes.skinMale[2], l.model.faceMale[1].GetComponent<SkinnedMeshRenderer>().material);
        Assert.Same(Scenes.hairColors[3], l.model.hairsMale[2].GetComponent<SkinnedMeshRenderer>().material);
    }

    [Fact]
    public void JoystickDrivesTheFlightAnimation()
    {
        var l = Level();
        // Vertical +1 with a touch sets "fly". Then -1 gives "flyBackward" without "flyIdle", and
        // releasing at 0 returns to "flyIdle".
        ETCInput.SetAxis("Vertical", 1);
        l.drake.IsTouched();
        Assert.True(l.animator.GetBool("fly"));
        Host.Frame(1 / 32f);
        ETCInput.SetAxis("Vertical", -1);
        l.drake.IsTouched();
        l.drake.IsNotTouched();
        Assert.True(l.animator.GetBool("flyBackward"));
        Assert.False(l.animator.GetBool("flyIdle"));
        ETCInput.SetAxis("Vertical", 0);
        l.drake.IsNotTouched();
        Assert.True(l.animator.GetBool("flyIdle"));
    }

    [Fact]
    public void ShootThrowsAFireballAndLongFireSwitchesTheBreath()
    {
        var l = Level();
        var fireball = Shot(l);
        // The fireball launches at (0,-35,120) and is gone within ten seconds. A destroyed Unity
        // object converts to false, so Assert.False passes.
        Assert.Equal(new Vector3(0, -35, 120), fireball.GetComponent<Rigidbody>().velocity);
        Assert.True(l.animator.GetBool("flyBreathFire"));
        Host.Run(10);
        Assert.False(fireball);

        // Long fire shows the flame and enables the mouth collider; EndLongFire hides and disables
        // both.
        Fire(l);
        Assert.True(l.longFire.activeSelf && l.mouth.GetComponent<Collider>().enabled);
        l.shooting.EndLongFire();
        Assert.False(l.longFire.activeSelf || l.mouth.GetComponent<Collider>().enabled);
    }

    [Fact]
    public void NoFireballWithinASecondNorWhileFlyHitPlays()
    {
        var l = Level();
        // A second Shoot right after the first adds nothing. After a second has passed, Shoot and
        // LongFire do nothing while FlyHit plays, and Shoot works again once Fly plays.
        Shot(l);
        l.shooting.Shoot();
        Assert.Single(GameObject.FindGameObjectsWithTag("Projectile"));
        Host.Run(1);
        l.animator.Play("FlyHit", 0);
        l.shooting.Shoot();
        l.shooting.LongFire();
        Assert.Single(GameObject.FindGameObjectsWithTag("Projectile"));
        Assert.False(l.longFire.activeSelf);
        l.animator.Play("Fly", 0);
        l.shooting.Shoot();
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Projectile").Length);
    }

    [Fact]
    public void SpecialGoesOffThenCoolsDown()
    {
        var l = Level();
        // With the level's default specials the second special handle converts to false, i.e. the
        // second button is absent.
        Assert.False(l.special2);
        l.specials.firstSpecial();
        Host.Run(0.25f);
        // A quarter second after the first special, the barrel has been pushed up and along +x.
        Vector3 pushed = l.barrel.velocity;
        Assert.True(pushed.x > 0 && pushed.y > 0);
        Host.Run(1);
        // One second into the cooldown the fill must equal 32 * 0.03030303 to four places. A press
        // during the cooldown leaves the barrel's velocity as it was.
        Assert.Equal(32 * 0.03030303f, l.radius1.GetComponent<UISprite>().fillAmount, 4);

        l.specials.firstSpecial();
        Host.Run(0.25f);
        Assert.Equal(pushed, l.barrel.velocity);
        // After 33 more seconds the fill is 0, and a third press pushes the barrel faster along x.
        Host.Run(33);
        Assert.Equal(0, l.radius1.GetComponent<UISprite>().fillAmount);
        l.specials.firstSpecial();
        Host.Run(0.25f);
        Assert.True(l.barrel.velocity.x > pushed.x);
    }

    [Fact]
    public void WithTwoSpecialsTheSecondButtonStaysAndCoolsDownOnItsOwn()
    {
        // The level is loaded by hand rather than through Level(), so a second special can be set
        // before the 0.25 s start-up run reads the list.
        Scenes.Load("level 1");
        var l = Scenes.level;
        l.dragonScript.specials = new[] { l.explosion, l.explosion };
        Host.Run(0.25f);
        Assert.True(l.special2);
        l.specials.secondSpecial();
        Host.Run(1.25f);
        // Only the second radius is cooling while the first stays full at 1, and GetSpecial(2)
        // reports false during its cooldown.
        Assert.Equal(32 * 0.03030303f, l.specials.radius2.GetComponent<UISprite>().fillAmount, 4);
        Assert.Equal(1, l.radius1.GetComponent<UISprite>().fillAmount);
        Assert.False(l.dragonScript.GetSpecial(2));
    }

    [Fact]
    public void TreeBurnsOnceForFireOrAProjectile()
    {
        var l = Level();
        // A projectile hit and then a fire contact burn the same tree once and count it once. The
        // flames are out after three seconds and the leaves are black.
        l.tree.gameObject.SendMessage("OnCollisionEnter", new Collision(Shot(l)));
        l.tree.gameObject.SendMessage("OnTriggerEnter", Fire(l));
        Assert.Equal(1, l.game.destroyedTrees);
        Assert.True(l.tree.fire.activeSelf);
        Host.Run(3);
        Assert.False(l.tree.fire.activeSelf);
        Assert.Equal(Color.black, l.tree.leaves.GetComponent<Renderer>().material.color);

        // A new load replaces the first level. A barrel collision neither burns nor counts the
        // tree, while fire still does.
        var other = Level();
        other.tree.gameObject.SendMessage("OnCollisionEnter", new Collision(other.barrel.gameObject));
        Assert.Equal(0, other.game.destroyedTrees);
        Assert.False(other.tree.fire.activeSelf);
        other.tree.gameObject.SendMessage("OnTriggerEnter", Fire(other));
        Assert.Equal(1, other.game.destroyedTrees);
    }

    [Fact]
    public void VillagerDiesOnceAndOnlyForFireOrAProjectile()
    {
        var l = Level();
        // The barrel's collider is neither fire nor a projectile, so the villager lives. Fire and
        // then a projectile kill it, and the death is counted once.
        l.villager.gameObject.SendMessage("OnTriggerEnter", l.barrel.GetComponent<Collider>());
        Assert.False(l.villager.dead);
        l.villager.gameObject.SendMessage("OnTriggerEnter", Fire(l));
        l.villager.gameObject.SendMessage("OnCollisionEnter", new Collision(Shot(l)));
        Assert.Equal(1, l.game.destroyedVilligers);
        Assert.True(l.villager.dead && l.villager.GetComponent<AudioSource>().isPlaying);
        Assert.False(l.villager.GetComponent<FollowSpline>().enabled);
        Assert.True(l.villager.GetComponent<Animation>().IsPlaying("die"));
        Host.Run(2);
        Assert.False(l.villager.fire.activeSelf);
    }

    [Fact]
    public void AnimalDiesAndBurns()
    {
        var l = Level();
        // The same check for an animal, with the projectile delivered as a trigger contact with
        // its collider instead of a collision.
        l.animal.gameObject.SendMessage("OnTriggerEnter", l.barrel.GetComponent<Collider>());
        Assert.False(l.animal.fire.activeSelf);
        l.animal.gameObject.SendMessage("OnTriggerEnter", Shot(l).GetComponent<Collider>());
        Assert.True(l.animal.GetComponent<Animation>().IsPlaying("die"));
        Assert.False(l.animal.GetComponent<FollowSpline>().enabled);
        Assert.True(l.animal.fire.activeSelf);
        Host.Run(2);
        Assert.False(l.animal.fire.activeSelf);
    }

    [Fact]
    public void MinionLosesHealthAndDiesOnce()
    {
        var l = Level();
        // A barrel leaves health at 100, and one projectile takes it to 30 with the slider at 0.3.
        // Two more hits, a second apart for the shot delay, kill the minion once: the bar is
        // hidden, the spline stops and "death" plays.
        l.minion.gameObject.SendMessage("OnCollisionEnter", new Collision(l.barrel.gameObject));
        Assert.Equal(100, l.minion.health);
        l.minion.gameObject.SendMessage("OnCollisionEnter", new Collision(Shot(l)));
        Assert.Equal(30, l.minion.health);
        Assert.Equal(0.3f, l.minion.hps.sliderValue, 4);
        Host.Run(1);
        l.minion.gameObject.SendMessage("OnCollisionEnter", new Collision(Shot(l)));
        Host.Run(1);
        l.minion.gameObject.SendMessage("OnCollisionEnter", new Collision(Shot(l)));
        Assert.Equal(1, l.game.destroyedMinions);
        Assert.False(l.healthBar.activeSelf || l.minion.GetComponent<FollowSpline>().enabled);
        Assert.True(l.minion.GetComponent<Animation>().IsPlaying("death"));
    }

    [Fact]
    public void FireHurtsAMinionByHalfTheDamageOnlyAfterTwoSecondsInIt()
    {
        var l = Level();
        var fire = Fire(l);
        // 63 stays of 1/32 s each keep contact just under two seconds, so health must still be
        // 100.
        for (int i = 0; i < 63; i++)
        {
            l.minion.gameObject.SendMessage("OnTriggerStay", fire);
            Host.Frame(1 / 32f);
        }
        Assert.Equal(100, l.minion.health);
        // Five seconds pass with no stays, then a single stay costs 35, half of the 70 a
        // projectile takes. So the two seconds need not be unbroken stays.
        Host.Run(5);
        l.minion.gameObject.SendMessage("OnTriggerStay", fire);
        Assert.Equal(65, l.minion.health);
    }

    [Fact]
    public void ExplosionPlaysAnotherSoundAndPushesOnlyWhatLiesInItsRadius()
    {
        var sounds = Enumerable.Range(0, 3).Select(i => new AudioClip { name = "boom " + i }).ToArray();
        var near = Scenes.Obj("Near").AddComponent<Rigidbody>();
        near.transform.position = new Vector3(-2, 0, 0);
        near.gameObject.AddComponent<Collider>();
        var far = Scenes.Obj("Far").AddComponent<Rigidbody>();
        far.transform.position = new Vector3(0, 0, 6);
        far.gameObject.AddComponent<Collider>();
        for (int i = 0; i < 10; i++)
        {
            AudioClip last = sounds[0];
            var explosion = Scenes.Obj("Explosion");
            var audio = explosion.AddComponent<AudioSource>();
            explosion.AddComponent<explosionForce>().explodeSounds = sounds;
            Host.Frame(1 / 32f);
            Assert.NotSame(last, audio.clip);
            Assert.Same(audio.clip, sounds[0]);
        }
        // Near, 2 units away on -x, is pushed away and upward, while far at z=6 lies outside the
        // radius and stays still.
        Assert.True(near.velocity.x < 0 && near.velocity.y > 0);
        Assert.Equal(Vector3.zero, far.velocity);
    }

    [Fact]
    public void PauseFreezesTimeAndRestartOrMenuUndoIt()
    {
        var l = Level();
        Assert.True(l.pause.mainCanvas3.activeSelf);
        // Pausing holds Time.time still across a simulated second. It shows the pause canvas and
        // hides the in-game canvas and joystick; Resume restores timeScale 1 and the joystick.
        l.pause.Pausee();
        float time = Time.time;
        Host.Run(1);
        Assert.Equal(time, Time.time);
        Assert.True(l.pause.mainCanvas.activeSelf);
        Assert.False(l.pause.mainCanvas2.activeSelf || l.pause.joystick.activeSelf);
        l.pause.Resume();
        Assert.Equal(1, Time.timeScale);
        Assert.True(l.pause.joystick.activeSelf);

        l.pause.Pausee();
        // Restart and Menu each set timeScale back to 1 before changing scene. Scenes.level is
        // read again because the restart loaded a new level.
        l.pause.Restart();
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("level 1", SceneManager.GetActiveScene().name);
        Scenes.level.pause.Pausee();
        Scenes.level.pause.Menu();
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("MenuScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AdsAtMostOnceIn30SecondsFromOneKeptInstance()
    {
        var l = Level();
        // Advertisement.shown is a running counter, so counts are relative to its value here. Two
        // immediate calls show one ad, none more at 29 s, and a second at 30 s.
        int shown = Advertisement.shown;
        Reklamy.reklam();
        Reklamy.reklam();
        Assert.Equal(shown + 1, Advertisement.shown);
        Host.Run(29);
        Reklamy.reklam();
        Assert.Equal(shown + 1, Advertisement.shown);
        Host.Run(1);
        Reklamy.reklam();
        Assert.Equal(shown + 2, Advertisement.shown);

        // After a reload the first level's ads object remains Reklamy.instance, and the new
        // level's own copy is gone.
        var second = Level();
        Assert.Same(l.ads, Reklamy.instance);
        Assert.False(second.ads);
    }
}
