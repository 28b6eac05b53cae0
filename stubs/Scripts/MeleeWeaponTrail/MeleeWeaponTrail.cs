// Stands in for the third-party melee weapon trail script: only the trail object that effects toggle.
using UnityEngine;

public class MeleeWeaponTrail : MonoBehaviour
{
    public GameObject _trailObject;
}
