/*
 * Switches each of three profile slots between a filled view and a placeholder, depending on
 * whether saved profile data exists. For a filled slot it sets the name text and picks the avatar
 * sprite from that data.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Fills three fixed profile slots: the first from the saved player "UserInfo", the others from
/// PlayerPrefs keys "2" and "3"; each is a JSON string holding "UserName" and "AvaName".
/// </summary>
public class UserManager : MonoBehaviour
{
    /// <summary>
    /// Read at indexes 0–2, as are the three arrays below, so each needs at least three entries.
    /// </summary>
    public Sprite[] spriteAva;
    public GameObject[] objAva;
    public GameObject[] txtUserName;
    public GameObject[] noName;

	/// <summary>
	/// Runs once on start. DisplayUserInfo is public, so it can be called again to refresh the
	/// slots after profiles change.
	/// </summary>
	void Start ()
    {
        DisplayUserInfo();
	}

    public void DisplayUserInfo()
    {
        // Slot 0 is read through ObscuredPrefs, while slots 1 and 2 use plain PlayerPrefs. Each
        // profile must be written with the same API that reads it here.
        if (ObscuredPrefs.HasKey("UserInfo"))
        {
            noName[0].SetActive(false);
            objAva[0].SetActive(true);
            txtUserName[0].SetActive(true);

            JSONObject User = new JSONObject(ObscuredPrefs.GetString("UserInfo"), false);
            // The name object needs a Text component, and the JSON needs string values under both
            // keys.
            txtUserName[0].GetComponent<Text>().text = User["UserName"].str;
            DisplayAva(User["AvaName"].str, objAva[0]);
        }
        else
        {
            noName[0].SetActive(true);
            objAva[0].SetActive(false);
            txtUserName[0].SetActive(false);
        }

        if (PlayerPrefs.HasKey("2"))
        {
            noName[1].SetActive(false);
            objAva[1].SetActive(true);
            txtUserName[1].SetActive(true);
            JSONObject User = new JSONObject(PlayerPrefs.GetString("2"), false);
            txtUserName[1].GetComponent<Text>().text = User["UserName"].str;
            DisplayAva(User["AvaName"].str, objAva[1]);
        }
        else
        {
            noName[1].SetActive(true);
            objAva[1].SetActive(false);
            txtUserName[1].SetActive(false);
        }

        if (PlayerPrefs.HasKey("3"))
        {
            noName[2].SetActive(false);
            objAva[2].SetActive(true);
            txtUserName[2].SetActive(true);

            JSONObject User = new JSONObject(PlayerPrefs.GetString("3"), false);
            txtUserName[2].GetComponent<Text>().text = User["UserName"].str;
            DisplayAva(User["AvaName"].str, objAva[2]);
        }
        else
        {
            noName[2].SetActive(true);
            objAva[2].SetActive(false);
            txtUserName[2].SetActive(false);
        }
    }

    private void DisplayAva(string avaName, GameObject userAva)
    {
        // Only the three listed names map to sprites, at indexes 0–2. Any other value leaves the
        // Image's current sprite in place.
        switch(avaName)
        {
            case "Ava_1":
                userAva.GetComponent<Image>().sprite = spriteAva[0];
                break;
            case "Ava_2":
                userAva.GetComponent<Image>().sprite = spriteAva[1];
                break;
            case "Ava_3" :
                userAva.GetComponent<Image>().sprite = spriteAva[2];
                break;
        }
    }
}
