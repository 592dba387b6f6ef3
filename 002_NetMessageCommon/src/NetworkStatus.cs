/*
 * Unity component that draws the socket client's running receive and send totals in a large cyan
 * label near the top right of the screen on every GUI pass.
 */
using UnityEngine;

public class NetworkStatus : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    private void OnGUI()
    {
        // Only the color is restored afterwards; the font size of 48 stays on the shared label
        // style.
        Color oldColor = GUI.color;
        GUI.color = Color.cyan;
        GUI.skin.label.fontSize = 48;
        SocketClient socketClient = GameUtil.GetSocketClient();
        GUI.Label(new Rect(Screen.width - 800, 200 * 2, 800, 200), "Recv : " + socketClient.TotalReceiveLength + "  Send : " + socketClient.TotalSendLength);
        GUI.color = oldColor;
    }
}
