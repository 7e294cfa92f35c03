/*
 * Takes screenshots of a list of prefabs when T is pressed. Start records the initial prop's pose.
 * The coroutine places each prefab at that pose, saves a screenshot named after it under
 * directory, waits two seconds, then destroys it.
 */
using System.Collections;
using UnityEngine;


[System.Serializable]

public class SnapShotCreatorSimple : MonoBehaviour {
    public GameObject propPosition;
    public GameObject[] gameObjects;

    public Vector3 StartingPosition;
    public Vector3 StartingRotation;
   


    public string directory;
    // Use this for initialization

    public void Start()
    {
        StartingPosition = propPosition.transform.position;
        StartingRotation = propPosition.transform.eulerAngles;
    }


    public IEnumerator TakeScreenShots()
    {
        // Captures the initial prop first; this file name gets no ".png" suffix.
        Application.CaptureScreenshot(directory + propPosition.name);
        for (int i = 0; i < gameObjects.Length; i++)
        {
            propPosition.transform.position = Vector3.zero;
            GameObject go = Instantiate(gameObjects[i], StartingPosition, Quaternion.Euler(StartingRotation));
            Debug.Log(go);
            propPosition = go;
            Application.CaptureScreenshot(directory + propPosition.name + ".png");
            Debug.Log("Screen shot taken  ::" + propPosition.name + ".png");
            // The pause gives the capture, which happens at the end of the frame, time to finish
            // before the object is removed.
            yield return new WaitForSeconds(2f);
            Destroy(propPosition.gameObject);
        }

    }


    // Update is called once per frame
    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.T))

        {
            StartCoroutine(TakeScreenShots());
        }
    }
}
