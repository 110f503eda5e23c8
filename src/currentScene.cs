/*
 * Holds a global scene index in a static field, starting at 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class currentScene
{
    public static int currentSceneIndex = 0;
}
