/*
 * Sweeps a security camera between two end rotations, pausing a random 1.5 to 2.5 seconds at each
 * end. When playerSpotted is called, it turns the view cone red and fails the level.
 */
using UnityEngine;
using System.Collections;
using System;
using Random = UnityEngine.Random;

public class SimpleCameraRotationHandler : MonoBehaviour {

    public Transform cameraPoint, rotationFromPoint, rotationToPoint, targetRotation;
    public float multiplyingFactor;
    public MeshRenderer coneMeshRenderer;

    void Start()
    {
        // The camera first turns toward the from-rotation.
        targetRotation = rotationFromPoint;
    }
	// Update is called once per frame
	void FixedUpdate ()
    {
        // Every physics step spent exactly at an end starts another delayed switch. The target
        // changes when the first of them finishes.
        if(cameraPoint.rotation == rotationToPoint.rotation)
        {
            StartCoroutine(delayedRotation(rotationFromPoint));
        }

        if(cameraPoint.rotation == rotationFromPoint.rotation)
        {
            StartCoroutine(delayedRotation(rotationToPoint));
        }

        // multiplyingFactor is the turn speed in degrees per second.
        cameraPoint.rotation = Quaternion.RotateTowards(cameraPoint.rotation, targetRotation.rotation, multiplyingFactor * Time.deltaTime);	
	}

    IEnumerator delayedRotation (Transform temp)
    {
        yield return new WaitForSeconds(Random.Range(1.5f, 2.5f));
        targetRotation = temp;
    }

    /* Trigger A Level Fail */
    public void playerSpotted ()
    {
        coneMeshRenderer.material.color = Color.red;
        GameplayScript_Handler.gsh.levelFailReason.text = "YOU GOT CAUGHT BY THE CAMERA. REMEMBER NOT TO STEP IN VIEW OF THE CAMERA.";
        GameplayScript_Handler.gsh.levelFail_CompleteStatusEvent (false);
    }
}
