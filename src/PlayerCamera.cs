/*
 * Keeps the main camera aimed at a target and switches the player between calm and panic aiming.
 * Each Update looks for any collider tagged Enemy within panicRadius of the tower center; if one
 * is found the target moves to local x 5 and the aim guide tilts to -45 degrees, otherwise the
 * starting x and -15 degrees return, and the result goes to Player.isPanicked. While control is
 * disabled the camera snaps to the target instead of easing.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Array = System.Array;
[System.Serializable]
public class PlayerCamera : MonoBehaviour
{
    public Transform target;
    public Transform towerCenter;
    public float panicRadius = 10;
    public Transform aimGuide;
    public Transform player;
    private float noPanicTarget;
    private bool playerControlEnabled = true;
    public virtual void Start()
    {
        // Captured once so calm mode can restore the target's starting offset.
        noPanicTarget = target.localPosition.x;
    }
    public virtual void LateUpdate()
    {
        if((target!=null)&&playerControlEnabled)
        {
            Quaternion rotation = Quaternion.LookRotation(target.position - transform.position);
            // Covers Time.deltaTime × 6 of the remaining turn per frame, about 0.1 at 60 fps.
            transform.rotation = Quaternion.Slerp(transform.rotation,rotation,Time.deltaTime * 6f);
        }
    }
    public virtual void Update()
    {
        if(!playerControlEnabled)
        {
            transform.LookAt(target);
        }
        else
        {
            Collider[] colliders = Physics.OverlapSphere(towerCenter.position,panicRadius);
            bool panic = false;
            foreach(Collider col in colliders)
            {
                if((col!=null)&&(col.gameObject.tag.Equals("Enemy")))
                {
                    Vector3 panicTarget = target.localPosition;
                    panicTarget.x = 5;
                    target.localPosition = panicTarget;
                    panic = true;
                    Vector3 panicAngles = aimGuide.localEulerAngles;
                    panicAngles.z = - 45;
                    aimGuide.localEulerAngles = panicAngles;
                    // One enemy in range is enough to panic.
                    break;
                }
            }
            if(!panic)
            {
                Vector3 calmAngles = aimGuide.localEulerAngles;
                calmAngles.z = - 15;
                aimGuide.localEulerAngles = calmAngles;
                Vector3 calmTarget = target.localPosition;
                calmTarget.x = noPanicTarget;
                target.localPosition = calmTarget;
            }
            Player playerCode = (Player) player.gameObject.GetComponent(typeof(Player));
            playerCode.isPanicked = panic;
        }
    }
    public virtual void PlayerControlEnabled(bool newValue)
    {
        playerControlEnabled = newValue;
    }
}
