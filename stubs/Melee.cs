// Stand-in for the melee combat controller, which can't be had here: the weapons in the player's
// hands.
using UnityEngine;

public class vMeleeManager : MonoBehaviour
{
    public vMeleeWeapon leftWeapon, rightWeapon;
}

public class vMeleeWeapon : MonoBehaviour
{
}
