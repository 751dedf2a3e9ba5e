/*
 * Sets up a level when its object is activated. It points the minimap at the police character,
 * moves that character to the Player transform, arms it if hasWeapon is set, and reports 0 kills
 * out of TotalTargets to the gameplay handler. Each EnemyKilled lowers RemainingTargets and
 * reports the new count.
 */
using UnityEngine;

public class LevelHandler : MonoBehaviour
{
    public bl_MiniMap mapTarget;
    public Transform Player;
    public int TotalTargets, RemainingTargets;
    public GameObject policePerson, personControls;
    public int WeaponNumber;
    public bool hasWeapon, hasCutScene, hasDestination;

    public GameObject Destination;

    void Awake()
    {
        mapTarget.m_Target = policePerson;
        policePerson.SetActive(true);
        personControls.SetActive(true);

        RemainingTargets = TotalTargets;

        policePerson.transform.position = Player.position;
        policePerson.transform.rotation = Player.rotation;

        Gameplay_Script_Handler.gsh.UpdateTargets(TotalTargets - RemainingTargets, TotalTargets);

        if (hasWeapon)
            policePerson.GetComponent<PlayerWeaponManager>().assignWeapon(WeaponNumber);

    }

    void Start()
    {

    }

    public void enableDestination()
    {
        Destination.SetActive(true);
    }

    public void EnemyKilled()
    {
        // Example: with TotalTargets 3, the third call reports 3 / 3, which ends the level or
        // opens its destination.
        RemainingTargets--;
        Gameplay_Script_Handler.gsh.UpdateTargets(TotalTargets - RemainingTargets, TotalTargets);
    }
}
