/*
 * Unity component whose public close method quits the running application.
 */
using UnityEngine;

public class EmulatorAlert : MonoBehaviour
{
    void Start()
    {
    }
    public void close()
    {
        // Ignored when running inside the Unity Editor.
        Application.Quit();
    }
}
