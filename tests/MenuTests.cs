/*
 * Menu and rider-editor tests, together with the SceneTest base that every test class derives
 * from. The assembly attribute turns off parallel runs because tests share static state such as
 * PlayerPrefs, GameScript.character and GameScript.levels. Menu, Editor and Level load a scene and
 * run enough simulated time for start-up before returning its handle. The tests press editor and
 * chooser buttons, then check the shown pieces, saved preferences and active scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test is a new run of the game: no objects, nothing saved, the rider read anew.</summary>
public abstract class SceneTest
{
    /// <summary>
    /// Host.Reset runs first so LoadCharacter reads the cleared preferences.
    /// </summary>
    protected SceneTest()
    {
        Host.Reset();
        GameScript.character = GameScript.LoadCharacter();
    }

    protected static Scenes.Menu Menu()
    {
        Scenes.Load("MenuScene");
        Host.Run(0.25f);
        return Scenes.menu;
    }

    /// <summary>
    /// Begin opens the rider editor from the menu, and the extra quarter second lets it show the
    /// rider.
    /// </summary>
    protected static Scenes.Menu Editor()
    {
        var m = Menu();
        m.rider.Begin();
        Host.Run(0.25f);
        return m;
    }

    /// <summary>
    /// A test that must change setup before the level starts, like the two-special test, loads
    /// "level 1" itself instead.
    /// </summary>
    protected static Scenes.Level Level()
    {
        Scenes.Load("level 1");
        Host.Run(1.25f);
        return Scenes.level;
    }
}

public class MenuTests : SceneTest
{
    [Fact]
    public void RiderEditorShowsTheSavedRiderAndDoneSavesTheChoices()
    {
        PlayerPrefs.SetString("sex", "male");
        PlayerPrefs.SetInt("head", 1);
        PlayerPrefs.SetInt("face", 2);
        GameScript.character = GameScript.LoadCharacter();
        var m = Editor();
        Assert.False(m.menu.activeSelf);
        Assert.True(m.model.hairsMale[1].activeSelf && m.model.faceMale[2].activeSelf);

        // Next head moves hair from 1 to 2 and next skin moves skin from 0 to 1. The camera is
        // moved and the buttons hidden so the test can see that Done puts them back.
        m.rider.OnNextHead();
        m.rider.OnNextSkin();
        m.camera.transform.position = new Vector3(9, 9, 9);
        m.buttons.SetActive(false);
        m.rider.Done();

        Assert.Equal(2, PlayerPrefs.GetInt("head"));
        Assert.Equal(1, PlayerPrefs.GetInt("skin"));
        Assert.Equal("male", PlayerPrefs.GetString("sex"));
        Assert.False(m.editor.activeSelf);
        Assert.True(m.menu.activeSelf && m.buttons.activeSelf);
        Assert.Equal(new Vector3(0, 2, -10), m.camera.transform.position);
        // Reading the preferences again gives hair 2, face 2 from the setup and skin 1.
        var saved = GameScript.LoadCharacter();
        Assert.Equal((2, 2, 1), (saved.Hair, saved.Face, saved.SkinColor));
    }

    [Fact]
    public void EditorStepsWrapAtBothEnds()
    {
        var m = Editor();
        // With nothing saved the rider is female, and every step wraps. Hair goes 0 back to 2,
        // then forward from 2 to 0; face goes 0 to 2 and hair colour 0 to 3. Skin goes 0→1→2→0,
        // and the face takes skin material 0.
        m.rider.OnPreviousHead();
        Assert.True(m.model.hairsFemale[2].activeSelf);
        Assert.False(m.model.hairsFemale[0].activeSelf);
        m.rider.OnNextHead();
        Assert.Equal(0, GameScript.character.Hair);
        m.rider.OnPreviousFace();
        Assert.Equal(2, GameScript.character.Face);
        m.rider.OnPreviousHairColor();
        Assert.Equal(3, GameScript.character.HairColor);
        Assert.Same(Scenes.hairColors[3], m.model.hairsFemale[0].GetComponent<SkinnedMeshRenderer>().material);
        for (int i = 0; i < 3; i++) m.rider.OnNextSkin();
        Assert.Equal(0, GameScript.character.SkinColor);
        Assert.Same(Scenes.skinFemale[0], m.model.faceFemale[1].GetComponent<SkinnedMeshRenderer>().material);
    }

    [Fact]
    public void OnlyARealChangeOfSexResetsTheChoicesAndShowsTheNewSexsFirstPieces()
    {
        PlayerPrefs.SetString("sex", "male");
        PlayerPrefs.SetInt("head", 1);
        PlayerPrefs.SetInt("face", 2);
        GameScript.character = GameScript.LoadCharacter();
        var m = Editor();
        // Hair goes 1 to 2 and hair colour 0 to 1, and SetMale on a rider who is already male
        // keeps them.
        m.rider.OnNextHead();
        m.rider.OnNextHairColor();
        m.rider.SetMale();
        Assert.Equal((2, 1), (GameScript.character.Hair, GameScript.character.HairColor));

        // A real switch to female resets hair and hair colour to 0 and shows only the first female
        // hair and face. After stepping forward and switching back, only the first male pieces
        // show and no female hair does.
        m.rider.SetFemale();
        Assert.Equal("female", GameScript.character.Sex);
        Assert.Equal((0, 0), (GameScript.character.Hair, GameScript.character.HairColor));
        Assert.True(m.model.female.activeSelf && !m.model.male.activeSelf);
        Assert.Equal(new[] { 0 }, Shown(m.model.hairsFemale));
        Assert.Equal(new[] { 0 }, Shown(m.model.faceFemale));
        m.rider.OnNextHead();
        m.rider.OnNextFace();
        m.rider.SetMale();
        Assert.True(m.model.male.activeSelf && !m.model.female.activeSelf);
        Assert.Empty(Shown(m.model.hairsFemale));
        Assert.Equal(new[] { 0 }, Shown(m.model.hairsMale));
        Assert.Equal(new[] { 0 }, Shown(m.model.faceMale));
        // Done saves the reset hair colour 0.
        m.rider.Done();
        Assert.Equal(0, PlayerPrefs.GetInt("hairColor"));
    }

    /// <summary>
    /// Indices of the active pieces, e.g. {0} when only the first is shown.
    /// </summary>
    static int[] Shown(GameObject[] pieces) =>
        Enumerable.Range(0, pieces.Length).Where(i => pieces[i].activeSelf).ToArray();

    [Fact]
    public void MissionChooserTurnsPagesAndHandsTheMenuBack()
    {
        var m = Menu();
        m.buttons.SetActive(false);
        // The buttons are hidden first so that Back can be seen bringing them back.
        m.chooser.SetVisible();
        Assert.True(m.chooser.isOpened && m.choser1.activeSelf);
        m.chooser.Next();
        Assert.True(m.choser2.activeSelf && !m.choser1.activeSelf);
        m.chooser.Previous();
        Assert.True(m.choser1.activeSelf && !m.choser2.activeSelf);
        m.chooser.Back();
        Assert.False(m.chooser.isOpened || m.choser1.activeSelf || m.choser2.activeSelf);
        Assert.True(m.buttons.activeSelf);
    }

    [Fact]
    public void ClickOnAnOpenMissionLoadsItsLevel()
    {
        var m = Menu();
        m.chooser.SetVisible();
        Host.Run(0.25f);
        // Clicking the first mission replaces the menu with "level 1". The old menu object reads
        // as destroyed, and an object tagged "Dragon" exists.
        m.mission1.gameObject.SendMessage("OnClick");
        Assert.Equal("level 1", SceneManager.GetActiveScene().name);
        Assert.False(m.menu);
        Assert.NotNull(GameObject.FindGameObjectWithTag("Dragon"));
    }

    [Theory]
    [InlineData(0, true, 0)]
    [InlineData(-1, false, 0)]
    [InlineData(2, false, 2)]
    public void MissionIsLockedOrOpenWithTheStarsOfItsEntry(int entry, bool locked, int stars)
    {
        // levels[1] is mission 2's entry: 0 leaves it locked, -1 opens it with no stars, and 2
        // opens it with two stars. A click loads "level 2" only when it is open. The array is
        // static, so it is set back to 0 at the end.
        GameScript.levels[1] = entry;
        var m = Menu();
        m.chooser.SetVisible();
        Host.Run(0.25f);
        Assert.Equal(locked, m.mission2.locked.activeSelf);
        Assert.Equal(stars, System.Array.FindAll(m.mission2.stars, s => s.activeSelf).Length);
        m.mission2.gameObject.SendMessage("OnClick");
        Assert.Equal(locked ? "MenuScene" : "level 2", SceneManager.GetActiveScene().name);
        GameScript.levels[1] = 0;
    }
}
