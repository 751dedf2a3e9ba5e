/*
 * Shows and equips the player's melee weapons. assignWeapon hides every left and right weapon
 * holder, then activates the ones the mode asks for and passes their vMeleeWeapon components to
 * vMeleeManager. The sword index comes from GameConstants.swordNumber, chosen in the menu, and
 * switchWeapon steps through the modes.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerWeaponManager : MonoBehaviour
{

    public GameObject[] allLeftWeapons;
    public Sprite SwordSprite, PunchSprite;
    public int currentWeapon;
    public GameObject[] allRightWeapon;

    public Image SwitchBtn;

    void Start()
    {

    }

    /// <summary>
    /// mode 0 is unarmed, 1 is the sword in the right hand, 2 is allLeftWeapons[0] plus that sword,
    /// and 3 is a left sword plus allRightWeapon[swordNumber + 4]. Everything is hidden first, so
    /// only the chosen weapons show.
    /// </summary>
    public void assignWeapon(int mode)
    {
        // Sword art is the default; only mode 0 swaps in the punch sprite.
        SwitchBtn.sprite = SwordSprite;

        for (int i = 0; i < allLeftWeapons.Length; i++)
        {
            allLeftWeapons[i].SetActive(false);
        }

        for (int i = 0; i < allRightWeapon.Length; i++)
        {
            allRightWeapon[i].SetActive(false);
        }

        if (mode != 0)
        {


            if (mode == 1) {
                this.gameObject.GetComponent<vMeleeManager>().leftWeapon = null;
                // Each holder's weapon component sits on its first child, while the holder itself
                // is the object that gets shown.
                this.gameObject.GetComponent<vMeleeManager>().rightWeapon = allRightWeapon[GameConstants.swordNumber].transform.GetChild(0).GetComponent<vMeleeWeapon>();
                allRightWeapon[GameConstants.swordNumber].SetActive(true);
            }

            if (mode == 2) {
                this.gameObject.GetComponent<vMeleeManager>().leftWeapon = allLeftWeapons[0].transform.GetChild(0).GetComponent<vMeleeWeapon>();
                allLeftWeapons[0].SetActive(true);

                this.gameObject.GetComponent<vMeleeManager>().rightWeapon = allRightWeapon[GameConstants.swordNumber].transform.GetChild(0).GetComponent<vMeleeWeapon>();
                allRightWeapon[GameConstants.swordNumber].SetActive(true);
            }

            if (mode == 3)
            {
                this.gameObject.GetComponent<vMeleeManager>().leftWeapon = allLeftWeapons[GameConstants.swordNumber].transform.GetChild(0).GetComponent<vMeleeWeapon>();
                allLeftWeapons[GameConstants.swordNumber].SetActive(true);

                // Right-hand swords for mode 3 sit four slots after the ones used by modes 1 and
                // 2.
                this.gameObject.GetComponent<vMeleeManager>().rightWeapon = allRightWeapon[GameConstants.swordNumber+4].transform.GetChild(0).GetComponent<vMeleeWeapon>();
                allRightWeapon[GameConstants.swordNumber+4].SetActive(true);
            }
        }
        else {
            this.gameObject.GetComponent<vMeleeManager>().leftWeapon = null;
            this.gameObject.GetComponent<vMeleeManager>().rightWeapon = null;
            SwitchBtn.sprite = PunchSprite;
        }
    }



    public void switchWeapon()
    {
        currentWeapon++;
        // The counter wraps after allLeftWeapons.Length. Example: with three left weapons it runs
        // 1, 2, 3, 0. Calls to assignWeapon from elsewhere do not update it, so cycling continues
        // from its own count.
        currentWeapon %= (allLeftWeapons.Length + 1);
        assignWeapon(currentWeapon);
    }
}
