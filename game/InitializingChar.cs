/*
 * Dresses a prebuilt character rig from the choices stored in GameScript.character. Init picks the
 * male or female set of hair and face objects, switches on the stored ones, and assigns skin and
 * hair materials by index. Nothing in this class calls Init itself.
 */
using UnityEngine;

public class InitializingChar : MonoBehaviour {
    public GameObject femaleBody;
    public GameObject maleBody;
    public Material[] skinColorMale;
    public Material[] skinColorFemale;
    public Material[] hairColor;
    public GameObject[] hairsMale = new GameObject[3];
    public GameObject[] faceMale = new GameObject[3];
    public GameObject[] hairsFemale = new GameObject[3];
    public GameObject[] faceFemale = new GameObject[3];

    public void Init()
    {
        // Any Sex other than exactly "male", including null, takes the female branch.
        if (GameScript.character.Sex == "male")
        {
            // Index 0 is switched off before the stored index is switched on, so a stored index of
            // 0 still ends up visible; swapping the two steps would hide it.
            hairsMale[0].SetActive(false);
            faceMale[0].SetActive(false);
            hairsMale[GameScript.character.Hair].SetActive(true);
            faceMale[GameScript.character.Face].SetActive(true);
            // Hair, Face, SkinColor and HairColor index these arrays directly, so each must be in
            // range: Face 2 needs at least three faces.
            maleBody.GetComponent<SkinnedMeshRenderer>().material = skinColorMale[GameScript.character.SkinColor];
            // The chosen face takes the same skin material as the body so the two match.
            faceMale[GameScript.character.Face].GetComponentInChildren<SkinnedMeshRenderer>().material = skinColorMale[GameScript.character.SkinColor];
            hairsMale[GameScript.character.Hair].GetComponentInChildren<SkinnedMeshRenderer>().material = hairColor[GameScript.character.HairColor];

        }
        else
        {
            hairsFemale[0].SetActive(false);
            faceFemale[0].SetActive(false);
            hairsFemale[GameScript.character.Hair].SetActive(true);
            faceFemale[GameScript.character.Face].SetActive(true);
            femaleBody.GetComponent<SkinnedMeshRenderer>().material = skinColorFemale[GameScript.character.SkinColor];
            faceFemale[GameScript.character.Face].GetComponentInChildren<SkinnedMeshRenderer>().material = skinColorFemale[GameScript.character.SkinColor];
            hairsFemale[GameScript.character.Hair].GetComponentInChildren<SkinnedMeshRenderer>().material = hairColor[GameScript.character.HairColor];
        }
    }

}
