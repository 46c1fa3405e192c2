/*
 * Each frame, copies the touch axes into shared game info, turns this rig and its camera by them,
 * then eases the rig toward the sea or land viewpoint picked by a shared flag that OnCamChange
 * toggles.
 */
using UnityEngine;

public class CameraBehaviour : MonoBehaviour {

	public TouchController myTouch;

	private Vector3 sea_Sight_Cam = new Vector3 (0f, 25.5f, 8f);
	private Vector3 land_Sight_Cam = new Vector3 (0f, -11.6f, 8f);

	public float sensivity = 0.005f;

    public Transform mainCamera;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		GlobalInfo.MainGameInfo.axisValue = myTouch.GetAxis ("Horizontal");
		GlobalInfo.MainGameInfo.vaxisValue = myTouch.GetAxis ("Vertical");

        transform.RotateAroundLocal(Vector3.up, Time.deltaTime * GlobalInfo.MainGameInfo.axisValue * sensivity);


        // Pitch runs at 0.3 of the yaw rate, with its sign inverted.
        mainCamera.RotateAroundLocal(Vector3.right, -Time.deltaTime * GlobalInfo.MainGameInfo.vaxisValue * sensivity * 0.3f);

		if (GlobalInfo.MainGameInfo.camFlag) {
			// Slerp with t = deltaTime*5 covers part of the remaining gap each frame (about 8% at
			// 60 fps), and z is pinned back to 8.
			Vector3 copy = Vector3.Slerp (this.transform.position, sea_Sight_Cam, Time.deltaTime * 5.0f);
			this.transform.position = new Vector3 (copy.x, copy.y, 8f);
		} else {
			Vector3 copy = Vector3.Slerp (this.transform.position, land_Sight_Cam, Time.deltaTime * 5.0f);
			this.transform.position = new Vector3 (copy.x, copy.y, 8f);
		}
	}

	public void OnCamChange () {
		GlobalInfo.MainGameInfo.camFlag = !GlobalInfo.MainGameInfo.camFlag;
	}
}
