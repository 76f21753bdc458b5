/*
 * Cycles the player's view through four modes: three chase-camera framings that differ only in
 * height and distance, and a fourth that hides the chase camera and shows the selected vehicle's
 * front camera and the dashboard. The vehicle index comes from saved preferences, so frontCam must
 * hold one entry per vehicle in the same order.
 */
using UnityEngine;

public class CameraSwitch : MonoBehaviour {

    public GameObject dashBoard, rccCam;
    public GameObject[] frontCam;
    public int camIndex,vehicleIndex;

    void Start () {

        // Looked up while the main camera is still active, because a tag search finds only active
        // objects and mode 3 later deactivates it.
        rccCam = GameObject.FindGameObjectWithTag("MainCamera");

        camIndex = 0;
        vehicleIndex=PlayerPrefs.GetInt("Vehicle");
    }
	
	void Update () {
		
    }

    public void nextCam()
    {
        // Wraps from 3 back to 0, the farthest chase view.
        camIndex++;

        if (camIndex > 3) {

            camIndex = 0;
        }

        camPosition();
    }

    public void camPosition()
    {
        if (camIndex == 0){

            frontCam[vehicleIndex].SetActive(false);
            dashBoard.SetActive(false);
            rccCam.SetActive(true);
            rccCam.GetComponent<RCCCarCamera>().height = 4f;
            rccCam.GetComponent<RCCCarCamera>().distance = 10f;
        }

        else if (camIndex == 1) {

            frontCam[vehicleIndex].SetActive(false);
            dashBoard.SetActive(false);
            rccCam.SetActive(true);
            rccCam.GetComponent<RCCCarCamera>().height = 7f;
            rccCam.GetComponent<RCCCarCamera>().distance = 5f;
        }

        else if(camIndex == 2) {

            frontCam[vehicleIndex].SetActive(false);
            dashBoard.SetActive(false);
            rccCam.SetActive(true);
            rccCam.GetComponent<RCCCarCamera>().height = 5f;
            rccCam.GetComponent<RCCCarCamera>().distance = 7f;
        }
        else if(camIndex == 3){

            frontCam[vehicleIndex].SetActive(true);
            dashBoard.SetActive(true);
            rccCam.SetActive(false);
        }
    }
}
