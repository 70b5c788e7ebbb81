/*
 * Declares a Unity component whose version-check and Main methods have empty bodies.
 */
using UnityEngine;

[System.Serializable]
public class AppUpdaterCheck : MonoBehaviour
{

    public virtual void CheckForNewVersion ()
{
    }

    public virtual void Main ()
{
    }

    public AppUpdaterCheck ()
{
    }

}
