/*
 * Declares an empty chase state class that adds nothing to EnemyState_Boss.
 */
using BELTELIO;
using UnityEngine;

public class EnemyState_虎先锋_追击 : EnemyState_Boss
{
    
}
