using UnityEngine;

/// <summary>
/// The state the scripts share. The rider starts from what PickDragonRiderScript.Done saved, with
/// Unity's defaults where nothing is saved.
/// </summary>
public static class GameScript
{
    public static int selectedDragon;
    public static Character character = LoadCharacter();
    /// <summary>
    /// Stars earned per level, zero until earned; room for ten levels.
    /// </summary>
    public static int[] levels = new int[10];
    public static GameObject dragon;

    public class Character
    {
        public string Sex;
        public int Hair;
        public int Face;
        public int SkinColor;
        public int HairColor;
    }

    public static Character LoadCharacter()
    {
        return new Character
        {
            Sex = PlayerPrefs.GetString("sex"),
            Hair = PlayerPrefs.GetInt("head"),
            Face = PlayerPrefs.GetInt("face"),
            SkinColor = PlayerPrefs.GetInt("skin"),
            HairColor = PlayerPrefs.GetInt("hairColor")
        };
    }
}
