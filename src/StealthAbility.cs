/*
 * Carries no behaviour of its own; SonarAbility asks each ship's handler for it.
 */
using UnityEngine;

public class StealthAbility : Ability
{

}
