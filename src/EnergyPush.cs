/*
 * Only logs the requested notification time; nothing is scheduled.
 */
using System;
using UnityEngine;

public static class EnergyPush
{
    public static void Notificate(DateTime date)
    {
        Debug.Log("trying to notificate use at " + date);
    }

}
