/*
 * Slides a laser light back and forth between two points and fails the level with an alarm message
 * the first time the player is on the line between them.
 */
using UnityEngine;
using UnityEngine.UI;

public class LaserDetectionHandller : MonoBehaviour
{
    private RaycastHit hit;
    public Transform raycastOrigin, raycastEnd, laserLight;
    /// <summary>
    /// Set on the first hit so the fail is not raised again on every physics step. It is never
    /// cleared.
    /// </summary>
    bool collideOnce;
    void FixedUpdate()
    {
        // PingPong of Time.time with length 1 rises from 0 to 1 and falls back over two seconds,
        // so the light travels from origin to end and back.
        laserLight.position = Vector3.Lerp (raycastOrigin.position, raycastEnd.position, Mathf.PingPong (Time.time, 1f));

        Debug.DrawLine(raycastOrigin.position,raycastEnd.position,Color.red);
        // Linecast reports only the first collider along the line, so anything in front of the
        // player blocks the check.
        if (Physics.Linecast(raycastOrigin.position, raycastEnd.position,out hit)) {
            if (hit.transform.gameObject.GetComponent<FPSPlayer>() != null && !collideOnce) {
                collideOnce = true;
                GameplayScript_Handler.gsh.levelFailReason.text = "YOU TRIGGERED THE SILENT ALARM.";
                GameplayScript_Handler.gsh.levelFail_CompleteStatusEvent (false);
            }
        }
    }
}
