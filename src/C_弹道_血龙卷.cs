/*
 * Blood-tornado projectile that adds no members, so it behaves exactly like C_弹道.
 */
using BELTELIO;
using UnityEngine;

public class C_弹道_血龙卷 : C_弹道
{
}
