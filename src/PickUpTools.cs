/*
 * A trigger pickup: when an object tagged Player enters it, a weapon pickup arms that object
 * through PlayerWeaponManager. A pickup sound plays if a sound manager exists, and the pickup
 * removes its minimap marker and destroys itself.
 */
using UnityEngine;

public class PickUpTools : MonoBehaviour
{

    public GameObject NextTarget;
    public bool isTool, isWeapon;
    public int WeaponNo;

    void Start()
    {

    }


    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            if (isTool)
            {
            }
            else if (isWeapon)
            {
                other.gameObject.GetComponent<PlayerWeaponManager>().assignWeapon(WeaponNo);
            }
            if (SoundManager_Script._instance != null)
                SoundManager_Script._instance.PickUpSound();

            this.gameObject.GetComponent<bl_MiniMapItem>().DestroyItem(true);
            Destroy(gameObject);
        }
    }

    void Update()
    {

    }
}
