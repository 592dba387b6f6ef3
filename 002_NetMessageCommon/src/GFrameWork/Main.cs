/*
 * Defines a MonoBehaviour holding a static string t, which setSta replaces. getS returns its
 * argument with a fixed suffix appended, addComponent adds a Button to the scene object named
 * GameLauncher, and startup has an empty body.
 */
namespace GFrameWork
{
    using UnityEngine;
    using UnityEngine.UI;

    public  class Main : MonoBehaviour
    {
        public static string t = "**";

        public string getS(string a)
        {
            return a + ":)  old";
        }
        public static void setSta(string s)
        {
            t = s;
        }
        public static void addComponent()
        {
            GameObject go = GameObject.Find("GameLauncher");
            go.AddComponent<Button>();
        }

        public void startup()
        {
            
        }
    }
}
