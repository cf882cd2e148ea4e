// Unity's part in building the scenes: scene files are not written, so when a scene loads its
// objects are made here from the game's classes, with their fields wired as the scenes' inspector
// would. Art is blank: plain objects, and clips and materials with names only.
using System.Linq;
using FluffyUnderware.Curvy;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

/// <summary>
/// Each static field below is replaced whenever its scene loads again. It is not cleared when a
/// different scene loads.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The menu scene's objects, kept so that the example can press its buttons and read its state.
    /// </summary>
    public class Menu
    {
        /// <summary>
        /// choser1 and choser2 are the two pages of missions; both start hidden.
        /// </summary>
        public GameObject camera, menu, buttons, choser1, choser2, editor;
        public PickDragonRiderScript rider;
        public Rider model;
        public MissionChose chooser;
        public Mission mission1, mission2;
    }

    public class Level
    {
        public GameObject dragon, mouth, longFire, fireball, explosion, special2, radius1, healthBar;
        public Animator animator;
        public Dragon dragonScript;
        public Rider model;
        public Shooting shooting;
        public SpecialAttacks specials;
        public DrakeAnimations drake;
        public MainGame game;
        public TreeScript tree;
        public ViligarScript villager;
        public zvirata animal;
        public minion minion;
        public Rigidbody barrel;
        public Pause pause;
        public Reklamy ads;
    }

    public class DragonScene
    {
        public GameObject human, dragon, dragonRider, demoCamera, demoCanvas;
        public passNavMeshToAnimator walker;
        public NavMeshAgent agent;
        public Animator humanAnimator, dragonAnimator;
        public dragonMount mount;
        public dragon_animationControl control;
    }

    /// <summary>A rider's model: bodies, and three hairs and faces of each sex.</summary>
    public class Rider
    {
        public GameObject male, female, maleBody, femaleBody;
        public GameObject[] hairsMale, faceMale, hairsFemale, faceFemale;
    }

    /// <summary>
    /// Created once for the type and shared by the editor's rider and the dragon's rider, so an
    /// index saved in the editor names the same material in the level. There are three skins per
    /// sex, named "skin male 0" to "skin male 2", and four hair colours.
    /// </summary>
    public static readonly Material[] skinMale = Materials("skin male", 3), skinFemale = Materials("skin female", 3), hairColors = Materials("hair colour", 4);
    public static Menu menu;
    public static Level level;
    public static DragonScene dragonScene;

    /// <summary>Builds each scene as it loads: "MenuScene", "level ..." and "DragonScene".</summary>
    static Scenes()
    {
        // Subscribed once, when the static constructor runs at the first use of Scenes. A scene
        // whose name matches none of these branches gets no objects.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            // The space in "level " is part of the match: "level 1" builds a Level, "levels" does
            // not.
            if (scene.name == "MenuScene") menu = BuildMenu();
            else if (scene.name.StartsWith("level ")) level = BuildLevel();
            else if (scene.name == "DragonScene") dragonScene = BuildDragonScene();
        };
    }

    public static void Load(string sceneName) => SceneManager.LoadScene(sceneName);

    /// <summary>
    /// The parent is set before SetActive, and an object built with active false starts inactive.
    /// The tag defaults to "Untagged".
    /// </summary>
    public static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged", bool active = true)
    {
        var g = new GameObject(name) { tag = tag };
        if (parent != null) g.transform.parent = parent.transform;
        g.SetActive(active);
        return g;
    }

    static Material[] Materials(string kind, int count) =>
        Enumerable.Range(0, count).Select(i => new Material { name = kind + " " + i }).ToArray();

    static GameObject Skinned(string name, GameObject parent, bool active = true)
    {
        var g = Obj(name, parent, active: active);
        g.AddComponent<SkinnedMeshRenderer>();
        return g;
    }

    /// <summary>
    /// Makes three pieces, kind 0 to kind 2. Only piece 0 is active, and only when firstShown is
    /// true; with false, all three start hidden.
    /// </summary>
    static GameObject[] Pieces(string kind, GameObject parent, bool firstShown) =>
        Enumerable.Range(0, 3).Select(i => Skinned(kind + " " + i, parent, firstShown && i == 0)).ToArray();

    /// <summary>The editor's model shows no piece until the editor starts; the one on the dragon shows
    /// its first hair and face.</summary>
    static Rider BuildRider(GameObject parent, bool firstShown)
    {
        // Both sex roots and both bodies start active. Only the pieces depend on firstShown.
        var r = new Rider { male = Obj("Male", parent), female = Obj("Female", parent) };
        r.maleBody = Skinned("Male body", r.male);
        r.femaleBody = Skinned("Female body", r.female);
        r.hairsMale = Pieces("male hair", r.male, firstShown);
        r.faceMale = Pieces("male face", r.male, firstShown);
        r.hairsFemale = Pieces("female hair", r.female, firstShown);
        r.faceFemale = Pieces("female face", r.female, firstShown);
        return r;
    }

    static Menu BuildMenu()
    {
        // MenuScript.Start stores this pose of (0, 2, -10) for the rider editor to return to.
        var m = new Menu { camera = Obj("Main Camera"), menu = Obj("Menu") };
        m.camera.transform.position = new Vector3(0, 2, -10);
        m.buttons = Obj("Buttons", m.menu);
        m.choser1 = Obj("Missions 1", m.menu, active: false);
        m.choser2 = Obj("Missions 2", m.menu, active: false);
        // MenuScript and MissionChose share the Menu object, alongside the buttons and both pages
        // under it.
        var menuScript = m.menu.AddComponent<MenuScript>();
        menuScript.camera = m.camera;
        menuScript.buttons = m.buttons;
        m.chooser = m.menu.AddComponent<MissionChose>();
        m.chooser.choser1 = m.choser1;
        m.chooser.choser2 = m.choser2;
        // Both missions are put on page 1 (choser1), numbered 1 and 2.
        m.mission1 = BuildMission(m.choser1, 1);
        m.mission2 = BuildMission(m.choser1, 2);

        // The editor starts inactive, with the rider model under it, so the menu opens with no
        // rider shown.
        m.editor = Obj("Rider editor", active: false);
        m.model = BuildRider(m.editor, false);
        m.rider = m.editor.AddComponent<PickDragonRiderScript>();
        m.rider.menu = m.menu;
        m.rider.camera = m.camera;
        m.rider.characters = m.editor;
        m.rider.male = m.model.male;
        m.rider.female = m.model.female;
        m.rider.maleBody = m.model.maleBody;
        m.rider.femaleBody = m.model.femaleBody;
        m.rider.hairsMale = m.model.hairsMale;
        m.rider.faceMale = m.model.faceMale;
        m.rider.hairsFemale = m.model.hairsFemale;
        m.rider.faceFemale = m.model.faceFemale;
        m.rider.skinColorMale = skinMale;
        m.rider.skinColorFemale = skinFemale;
        m.rider.hairColor = hairColors;
        return m;
    }

    static Mission BuildMission(GameObject page, int number)
    {
        var button = Obj("Mission " + number, page);
        var mission = button.AddComponent<Mission>();
        mission.numberOfLvl = number;
        // The scene name is just the number as text, such as "1".
        mission.sceneName = number.ToString();
        // Each mission starts with its Locked marker shown and its three stars ("Star 1" to "Star
        // 3") hidden.
        mission.locked = Obj("Locked", button);
        mission.stars = Enumerable.Range(1, 3).Select(i => Obj("Star " + i, button, active: false)).ToArray();
        return mission;
    }

    static Level BuildLevel()
    {
        var l = new Level();
        // Made first, on the object tagged "Game", so the counters exist before the targets are
        // built.
        l.game = Obj("Game", tag: "Game").AddComponent<MainGame>();

        // Tagged "Projectile" so that FindGameObjectsWithTag finds the copies. The Rigidbody holds
        // their velocity, and the Collider is what the example delivers to trigger handlers.
        l.fireball = Host.Prefab(Obj("Fireball", tag: "Projectile"));
        l.fireball.AddComponent<Rigidbody>();
        l.fireball.AddComponent<Collider>();
        l.explosion = Host.Prefab(Obj("Explosion"));
        l.explosion.AddComponent<AudioSource>();
        // Three clips, "explosion 1" to "explosion 3", for the explosion to pick from.
        l.explosion.AddComponent<explosionForce>().explodeSounds =
            Enumerable.Range(1, 3).Select(i => new AudioClip { name = "explosion " + i }).ToArray();

        l.dragon = Obj("Dragon", tag: "Dragon");
        l.animator = l.dragon.AddComponent<Animator>();
        // Dragon.Awake registers this object as GameScript.dragon. Dragon.Start looks for
        // InitializingChar among the children, which is added on Rider below; without it that
        // lookup gives nothing to call Init on.
        l.dragonScript = l.dragon.AddComponent<Dragon>();
        l.dragonScript.projectile = l.fireball;
        l.dragonScript.camera = Obj("Dragon camera", l.dragon);
        l.dragonScript.camera.transform.position = new Vector3(0, 3, -8);
        l.dragonScript.damage = 70;
        // Only one special: NumberOfSpecials gives 1, GetSpecial(0) sets off the explosion at the
        // dragon, and GetSpecial(1) returns false.
        l.dragonScript.specials = new[] { l.explosion };
        // The mouth is tagged "Fire", sits 2 ahead of the dragon and starts with its collider
        // disabled. The long fire under it is tagged "FireLong".
        l.mouth = Obj("Mouth", l.dragon, "Fire");
        l.mouth.transform.position = new Vector3(0, 0, 2);
        l.mouth.AddComponent<Collider>().enabled = false;
        l.longFire = Obj("Long fire", l.mouth, "FireLong");
        var rider = Obj("Rider", l.dragon);
        // True shows the first hair and face of each sex, ready for InitializingChar to switch
        // them to the saved choice.
        l.model = BuildRider(rider, true);
        var init = rider.AddComponent<InitializingChar>();
        init.maleBody = l.model.maleBody;
        init.femaleBody = l.model.femaleBody;
        init.hairsMale = l.model.hairsMale;
        init.faceMale = l.model.faceMale;
        init.hairsFemale = l.model.hairsFemale;
        init.faceFemale = l.model.faceFemale;
        init.skinColorMale = skinMale;
        init.skinColorFemale = skinFemale;
        init.hairColor = hairColors;

        var hud = Obj("HUD");
        l.shooting = hud.AddComponent<Shooting>();
        // The fire button's force and the two sound sources, one for each kind of fire.
        l.shooting.force = 120;
        l.shooting.source = hud.AddComponent<AudioSource>();
        l.shooting.source2 = hud.AddComponent<AudioSource>();
        l.drake = hud.AddComponent<DrakeAnimations>();
        l.specials = hud.AddComponent<SpecialAttacks>();
        // The stub's UISprite starts with fillAmount 1; the example reads this value as the
        // cooldown fill.
        l.radius1 = Obj("Special 1 radius", hud);
        l.radius1.AddComponent<UISprite>();
        l.special2 = Obj("Special 2", hud);
        l.specials.special2 = l.special2;
        l.specials.radius1 = l.radius1;
        l.specials.radius2 = Obj("Special 2 radius", l.special2);
        l.specials.radius2.AddComponent<UISprite>();

        var tree = Obj("Tree");
        // A burnable tree at (10, 0, 30) that burns for 3. Its Leaves child has a material whose
        // colour starts white.
        tree.transform.position = new Vector3(10, 0, 30);
        l.tree = tree.AddComponent<TreeScript>();
        l.tree.fire = Obj("Tree fire", tree, active: false);
        l.tree.burningTime = 3;
        l.tree.leaves = Obj("Leaves", tree);
        l.tree.leaves.AddComponent<Renderer>().material = new Material { name = "leaves" };

        // Three more targets: the villager at (-10, 0, 25) and the animal at (5, 0, 40), each with
        // a fire child that starts hidden and a burning time of 2, and the minion at (0, 0, 20).
        l.villager = Target("Villager", new Vector3(-10, 0, 25)).AddComponent<ViligarScript>();
        l.villager.fire = Obj("Villager fire", l.villager.gameObject, active: false);
        l.villager.burningTime = 2;
        l.animal = Target("Animal", new Vector3(5, 0, 40)).AddComponent<zvirata>();
        l.animal.fire = Obj("Animal fire", l.animal.gameObject, active: false);
        l.animal.burningTime = 2;
        l.minion = Target("Minion", new Vector3(0, 0, 20)).AddComponent<minion>();
        l.healthBar = Obj("Health bar", l.minion.gameObject);
        // The minion's health slider sits under a health bar that is itself a child of the minion.
        l.minion.hps = Obj("Health", l.healthBar).AddComponent<UISlider>();

        // A barrel 3 from the origin. Its Collider lets the stub's OverlapSphere find it, since
        // that query returns only enabled colliders of running objects.
        l.barrel = Obj("Barrel").AddComponent<Rigidbody>();
        l.barrel.transform.position = new Vector3(3, 0, 0);
        l.barrel.gameObject.AddComponent<Collider>();

        l.pause = Obj("Pause").AddComponent<Pause>();
        // At the start, the pause menu and the pause button are hidden, while the game HUD and the
        // joystick are shown.
        l.pause.mainCanvas = Obj("Pause menu", active: false);
        l.pause.mainCanvas2 = Obj("Game HUD");
        l.pause.mainCanvas3 = Obj("Pause button", active: false);
        l.pause.joystick = Obj("Joystick");
        l.ads = Obj("Ads").AddComponent<Reklamy>();
        return l;
    }

    /// <summary>A burnable character moving on a spline, with its sound and animation.</summary>
    static GameObject Target(string name, Vector3 position)
    {
        var g = Obj(name);
        g.transform.position = position;
        g.AddComponent<AudioSource>();
        g.AddComponent<Animation>();
        g.AddComponent<FollowSpline>();
        return g;
    }

    static DragonScene BuildDragonScene()
    {
        // The walker is tagged "Player", stands at (0, 0, -10) and carries a Collider, which the
        // example delivers to the mount trigger.
        var d = new DragonScene { human = Obj("Human", tag: "Player"), dragon = Obj("Dragon") };
        d.human.transform.position = new Vector3(0, 0, -10);
        d.human.AddComponent<Collider>();
        d.agent = d.human.AddComponent<NavMeshAgent>();
        d.humanAnimator = d.human.AddComponent<Animator>();
        d.walker = d.human.AddComponent<passNavMeshToAnimator>();
        d.walker.navMeshAgent = d.agent;
        d.walker.charAnimator = d.humanAnimator;

        d.dragonAnimator = d.dragon.AddComponent<Animator>();
        // dragonHeight.Awake takes the dragon's current height as its goal, so the dragon stays
        // where it is until StartFlying or StartGround sets a new one. Its defaults are a flying
        // height of 5, a ground height of 0 and a speed of 2.
        d.dragon.AddComponent<dragonHeight>();
        d.control = d.dragon.AddComponent<dragon_animationControl>();
        d.control.target = d.dragon;
        d.control.statuePanel = Obj("Statue panel", active: false);
        d.control.groundPanel = Obj("Ground panel");
        d.control.walkingText = Obj("Walking text");
        // The rider on the dragon starts hidden. The mount shows it, and the demo camera and
        // canvas, which also start hidden, are wired to the mount too.
        d.dragonRider = Obj("Dragon rider", d.dragon, active: false);
        d.demoCamera = Obj("Demo camera", active: false);
        d.demoCanvas = Obj("Demo canvas", active: false);

        var trigger = Obj("Mount trigger", d.dragon);
        // The trigger sits 7 units along z from where the walker starts.
        trigger.transform.position = new Vector3(0, 0, -3);
        trigger.AddComponent<Collider>();
        d.mount = trigger.AddComponent<dragonMount>();
        d.mount.humanModel = d.human;
        d.mount.dragonRiderModel = d.dragonRider;
        d.mount.demoCamera = d.demoCamera;
        d.mount.demoCanvas = d.demoCanvas;
        d.mount.dragonAnimator = d.dragonAnimator;
        return d;
    }
}
