/*
 * Holds one static spawn coordinate triple that checkPosition fills for a level number. Only level
 * 2 sets coordinates and then calls setPosition; the other levels only log, and numbers outside 1
 * to 10 do nothing.
 */
using UnityEngine;

public class CarPosition : MonoBehaviour {

	public GameObject car;

	public static float xPosition, yPosition, zPosition;

	void Start () {
		
	}
	
	void Update () {
		
	}

	public static void checkPosition(int currentLevel){
		
		switch (currentLevel) {

		case 1:
			Debug.Log (currentLevel);
			break;

		case 2:
			Debug.Log (currentLevel);

			xPosition = -162.49f;
			yPosition = -25.74f;
			zPosition = 11.0f;

			setPosition (currentLevel);
			break;


		case 3:
			Debug.Log (currentLevel);
			break;

		case 4:
			Debug.Log (currentLevel);
			break;

		case 5:
			Debug.Log (currentLevel);
			break;

		case 6:
			Debug.Log (currentLevel);
			break;

		case 7:
			Debug.Log (currentLevel);
			break;

		case 8:
			Debug.Log (currentLevel);
			break;

		case 9:
			Debug.Log (currentLevel);
			break;

		case 10:
			Debug.Log (currentLevel);
			break;
		}

	}

	/// <summary>
	/// Reads no coordinates; level 2 only logs its number, and every other case is empty.
	/// </summary>
	public static void setPosition(int level){

		switch (level) {

		case 1:

			break;

		case 2:
			Debug.Log (level);
			break;

		case 3:

			break;

		case 4:

			break;

		case 5:

			break;

		case 6:

			break;

		case 7:

			break;

		case 8:

			break;

		case 9:

			break;

		case 10:

			break;
			
		}
	}
}
