/*
 * Runs the character-creation screen: it restores the stored look on Start, lets buttons cycle
 * hair, face, skin and hair colour with wrap-around, and on Done writes the choices to PlayerPrefs
 * and returns to the menu. The private counters array and GameScript.character hold the same four
 * indices, and each cycling handler updates both. Sex decides which set of objects and materials a
 * handler uses. SetMale and SetFemale switch sets and, when the sex really changes, reset every
 * choice to zero. Begin opens the screen from the menu and Done closes it.
 */
using UnityEngine;

public class PickDragonRiderScript : MonoBehaviour {
    public GameObject dragon;
    public GameObject femaleBody;
    public GameObject maleBody;
    public GameObject male;
    public GameObject female;
    public GameObject characters;
    public GameObject menu;
    public Material[] skinColorMale;
    public Material[] hairColor;
    public Material[] skinColorFemale;
    public GameObject[] hairsMale = new GameObject[3];
    public GameObject[] faceMale = new GameObject[3];
    public GameObject[] hairsFemale = new GameObject[3];
    public GameObject[] faceFemale = new GameObject[3];
    /// <summary>
    /// Slot 0 is the hair index, 1 the face index, 2 the skin material index and 3 the hair colour
    /// index.
    /// </summary>
    private int[] counters = new int[4];
    /// <summary>
    /// Done moves this camera back to the pose stored in MenuScript.
    /// </summary>
    public GameObject camera;

    private void Start()
    {
        // When Sex is already "male", SetMale only swaps the male and female roots and resets
        // nothing.
        if (GameScript.character.Sex == "male")
        {
            SetMale();
            counters[0] = GameScript.character.Hair;
            hairsMale[counters[0]].SetActive(true);
            counters[1] = GameScript.character.Face;
            faceMale[counters[1]].SetActive(true);
            // Index 0 of the female pieces is switched on too, as the female branch does for the
            // male pieces, so no female piece at the saved indices shows after a change of sex.
            hairsFemale[0].SetActive(true);
            faceFemale[0].SetActive(true);
            // Here the skin goes on the body and only the chosen face; the skin handlers later
            // paint every face in the set.
            counters[2] = GameScript.character.SkinColor;
            maleBody.GetComponent<SkinnedMeshRenderer>().material = skinColorMale[counters[2]];
            faceMale[counters[1]].GetComponentInChildren<SkinnedMeshRenderer>().material = skinColorMale[counters[2]];
            counters[3] = GameScript.character.HairColor;
            hairsMale[counters[0]].GetComponentInChildren<SkinnedMeshRenderer>().material = hairColor[counters[3]];

        }
        else
        {
            // If Sex holds anything other than "female", even an empty string, SetFemale treats it
            // as a change of sex: it zeroes all four choices and stores "female".
            SetFemale();
            // counters is still all zeros at this point, so these two lines switch on index 0 of
            // the male pieces before the saved values are read.
            hairsMale[counters[0]].SetActive(true);
            faceMale[counters[1]].SetActive(true);
            counters[0] = GameScript.character.Hair;
            hairsFemale[counters[0]].SetActive(true);
            counters[1] = GameScript.character.Face;
            faceFemale[counters[1]].SetActive(true);
            counters[2] = GameScript.character.SkinColor;
            femaleBody.GetComponent<SkinnedMeshRenderer>().material = skinColorFemale[counters[2]];
            faceFemale[counters[1]].GetComponentInChildren<SkinnedMeshRenderer>().material = skinColorFemale[counters[2]];
            counters[3] = GameScript.character.HairColor;
            hairsFemale[counters[0]].GetComponentInChildren<SkinnedMeshRenderer>().material = hairColor[counters[3]];
        }
    }

    /// <summary>
    /// Begin and Done mirror each other: Begin hides the menu and shows this screen, and Done does
    /// the reverse.
    /// </summary>
    public void Begin()
    {
        menu.SetActive(false);
        SetVisible();
    }
    public void SetVisible()
    {
        this.gameObject.SetActive(true);
    }
    public void SetInvisible()
    {
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// Shows the male root and hides the female one; a real change of sex also swaps the visible
    /// pieces and resets every choice.
    /// </summary>
    public void SetMale()
    {
        male.SetActive(true);
        female.SetActive(false);
        if (GameScript.character.Sex=="male")
        {

        }
        else
        {
            // The female pieces are hidden using the indices before NullIt runs; after it, Hair
            // and Face are both 0, so index 0 of the male pieces is shown.
            hairsFemale[GameScript.character.Hair].SetActive(false);
            faceFemale[GameScript.character.Face].SetActive(false);
            NullIt(); 
            hairsMale[GameScript.character.Hair].SetActive(true);
            faceMale[GameScript.character.Face].SetActive(true);
            GameScript.character.Sex = "male";

        }
    }
    public void SetFemale()
    {
        female.SetActive(true);
        male.SetActive(false);
        if (GameScript.character.Sex == "female")
        {

        }
        else
        {
            // Mirrors SetMale: the old pieces are hidden with their pre-reset indices, then index
            // 0 of the female pieces is shown.
            hairsMale[GameScript.character.Hair].SetActive(false);
            faceMale[GameScript.character.Face].SetActive(false);
            NullIt();
            hairsFemale[GameScript.character.Hair].SetActive(true);
            faceFemale[GameScript.character.Face].SetActive(true);
            GameScript.character.Sex = "female";

        }
    }
    /// <summary>
    /// Zeroes the saved choices and the counters together so they stay in step. No material is
    /// reassigned here, so the current colours remain until a skin or hair-colour handler runs.
    /// </summary>
    public void NullIt()
    {
        GameScript.character.Hair = 0;
        GameScript.character.Face = 0;
        GameScript.character.SkinColor = 0;
        GameScript.character.HairColor = 0;
        counters[0] = 0;
        counters[1] = 0;
        counters[2] = 0;
        counters[3] = 0;
    }
    public void OnPreviousHead()
    {
        // Both sexes share counters[0], but each branch wraps by its own array's length.
        if (GameScript.character.Sex == "male")
        {
            // The current hair is hidden before the index moves. With three hairs, 0 becomes -1
            // and wraps to 2.
            hairsMale[counters[0]].SetActive(false);
            counters[0]--;
            if (counters[0] < 0)
            {
                counters[0] = hairsMale.Length - 1;
            }
            hairsMale[counters[0]].SetActive(true);
        }
        else
        {
            hairsFemale[counters[0]].SetActive(false);
            counters[0]--;
            if (counters[0] < 0)
            {
                counters[0] = hairsFemale.Length - 1;
            }
            hairsFemale[counters[0]].SetActive(true);
        }
        // The new hair object keeps whatever material its renderer already has; hair colour is
        // only assigned by Start and the hair-colour handlers.
        GameScript.character.Hair = counters[0];
    }
    public void OnNextHead()
    {
        if (GameScript.character.Sex == "male")
        {
            hairsMale[counters[0]].SetActive(false);
            // With three hairs, 2 becomes 3 and wraps to 0.
            counters[0]++;
            if (counters[0] >= hairsMale.Length)
            {
                counters[0] = 0;
            }
            hairsMale[counters[0]].SetActive(true);
        }
        else
        {
            hairsFemale[counters[0]].SetActive(false);
            counters[0]++;
            if (counters[0] >= hairsFemale.Length)
            {
                counters[0] = 0;
            }
            hairsFemale[counters[0]].SetActive(true);
        }
        GameScript.character.Hair = counters[0];

    }
    /// <summary>
    /// Works like OnPreviousHead, but on the face sets and counters[1].
    /// </summary>
    public void OnPreviousFace()
    {
        if (GameScript.character.Sex == "male")
        {
            faceMale[counters[1]].SetActive(false);
            counters[1]--;
            if (counters[1] < 0)
            {
                counters[1] = faceMale.Length - 1;
            }
            faceMale[counters[1]].SetActive(true);
        }
        else
        {
            faceFemale[counters[1]].SetActive(false);
            counters[1]--;
            if (counters[1] < 0)
            {
                counters[1] = faceFemale.Length - 1;
            }
            faceFemale[counters[1]].SetActive(true);
        }
        GameScript.character.Face = counters[1];

    }
    /// <summary>
    /// Works like OnNextHead, but on the face sets and counters[1].
    /// </summary>
    public void OnNextFace()
    {
        if (GameScript.character.Sex == "male")
        {
            faceMale[counters[1]].SetActive(false);
            counters[1]++;
            if (counters[1] >= faceMale.Length)
            {
                counters[1] = 0;
            }
            faceMale[counters[1]].SetActive(true);
        }
        else
        {
            faceFemale[counters[1]].SetActive(false);
            counters[1]++;
            if (counters[1] >= faceFemale.Length)
            {
                counters[1] = 0;
            }
            faceFemale[counters[1]].SetActive(true);
        }
        GameScript.character.Face = counters[1];

    }
    /// <summary>
    /// No object is toggled for skin. With four male materials, 0 wraps to 3, and the body and
    /// every face get that material.
    /// </summary>
    public void OnPreviousSkin()
    {
        
        if (GameScript.character.Sex == "male")
        {

            counters[2]--;
            if (counters[2] < 0)
            {
                counters[2] = skinColorMale.Length - 1;
            }


            maleBody.GetComponent<SkinnedMeshRenderer>().material = skinColorMale[counters[2]];
            // Every face in the set, hidden ones included, is painted, so a face picked later
            // already matches the body.
            for (int i = 0; i < faceMale.Length; i++)
            {
                faceMale[i].GetComponentInChildren<SkinnedMeshRenderer>().material = skinColorMale[counters[2]];
            }




        }
        else
        {
            counters[2]--;
            if (counters[2] < 0)
            {
                counters[2] = skinColorFemale.Length - 1;
            }
            
            femaleBody.GetComponent<SkinnedMeshRenderer>().material = skinColorFemale[counters[2]];
            for (int i = 0; i < faceFemale.Length; i++)
            {
                faceFemale[i].GetComponentInChildren<SkinnedMeshRenderer>().material = skinColorFemale[counters[2]];
            }
        }
        GameScript.character.SkinColor = counters[2];
    }
    /// <summary>
    /// With four materials, 3 wraps to 0; as in OnPreviousSkin, the body and all faces of the
    /// current sex are repainted.
    /// </summary>
    public void OnNextSkin()
    {
        if (GameScript.character.Sex == "male")
        {
            
            counters[2]++;
            if (counters[2] >= skinColorMale.Length)
            {
                counters[2] = 0;
            }
            
            maleBody.GetComponent<SkinnedMeshRenderer>().material = skinColorMale[counters[2]];
            for (int i = 0; i < faceMale.Length; i++)
            {
                faceMale[i].GetComponentInChildren<SkinnedMeshRenderer>().material = skinColorMale[counters[2]];
            }

        }
        else
        {
            counters[2]++;
            if (counters[2] >= skinColorFemale.Length)
            {
                counters[2] = 0;
            }
            
            femaleBody.GetComponent<SkinnedMeshRenderer>().material = skinColorFemale[counters[2]];
            for (int i = 0; i < faceFemale.Length; i++)
            {
                faceFemale[i].GetComponentInChildren<SkinnedMeshRenderer>().material = skinColorFemale[counters[2]];
            }
        }
        GameScript.character.SkinColor = counters[2];
    }
    /// <summary>
    /// One hairColor array serves both sexes; only the hair currently shown, counters[0], gets the
    /// new material.
    /// </summary>
    public void OnNextHairColor()
    {
        if (GameScript.character.Sex == "male")
        {
            counters[3]++;
            if (counters[3] >= hairColor.Length)
            {
                counters[3] = 0;
            }
            hairsMale[counters[0]].GetComponentInChildren<SkinnedMeshRenderer>().material = hairColor[counters[3]];
        }
        else
        {
            counters[3]++;
            if (counters[3] >= hairColor.Length)
            {
                counters[3] = 0;
            }
            Debug.Log(counters[0]);
            hairsFemale[counters[0]].GetComponentInChildren<SkinnedMeshRenderer>().material = hairColor[counters[3]];
        }
        GameScript.character.HairColor = counters[3];
    }
    /// <summary>
    /// Works like OnNextHairColor in reverse: 0 wraps to hairColor.Length - 1.
    /// </summary>
    public void OnPreviousHairColor()
    {
        if (GameScript.character.Sex == "male")
        {
            counters[3]--;
            if (counters[3] < 0)
            {
                counters[3] = hairColor.Length - 1;
            }
            hairsMale[counters[0]].GetComponentInChildren<SkinnedMeshRenderer>().material = hairColor[counters[3]];
        }
        else
        {
            counters[3]--;
            if (counters[3] < 0)
            {
                counters[3] = hairColor.Length - 1;
            }
            hairsFemale[counters[0]].GetComponentInChildren<SkinnedMeshRenderer>().material = hairColor[counters[3]];
        }
        GameScript.character.HairColor = counters[3];
    }
   
    /// <summary>
    /// Writes counters to PlayerPrefs under "head" (hair index), "face", "skin" and "hairColor",
    /// plus the sex string.
    /// </summary>
    public void Done()
    {

        PlayerPrefs.SetInt("head", counters[0]);
        PlayerPrefs.SetInt("face", counters[1]);
        PlayerPrefs.SetInt("skin", counters[2]);
        PlayerPrefs.SetInt("hairColor", counters[3]);
        PlayerPrefs.SetString("sex",GameScript.character.Sex);
        
        
        menu.SetActive(true);
        // Deactivating this object does not stop the method, so the menu setup and camera reset
        // below still run.
        SetInvisible();
        menu.GetComponent<MenuScript>().Begin();
        // The camera returns to the static position and rotation held by MenuScript.
        camera.transform.position = MenuScript.position;
        camera.transform.rotation = MenuScript.rotation;
    }

}
