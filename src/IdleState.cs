/*
 * Adds no behaviour; the enemy keeps the base NotAlerted minimum alert level.
 */
using UnityEngine;

public class IdleState : EnemyState
{
}
