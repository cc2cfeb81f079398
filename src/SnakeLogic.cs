/*
 * Moves a snake's tail segments after its head. The segments are this object's children tagged
 * tail, in child order; each frame every segment turns toward the one ahead of it, the first
 * toward the head, and moves forward at speed only while farther away than spacing. createTail
 * adds a segment one unit behind the current last one and parents it here, so it joins the chain
 * at the end.
 */
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using Array = System.Array;
[System.Serializable]
public class SnakeLogic : MonoBehaviour
{
    public Transform snakeHead;
    public GameObject snakeTail;
    public float speed = 5f;
    public float spacing = 1.2f;
    public virtual void Start()
    {
        // Found by name across the whole scene.
        snakeHead = GameObject.Find("Head").transform;
    }
    public virtual void Update()
    {
        var tails = (from Transform c in transform where c.gameObject.tag.Equals("tail") select c).ToArray();
        if(tails.Length > 0)
        {
            int index = tails.Length - 1;
            // Walks from the last segment down to index 1; segment 0 follows the head below.
            while(index > 0)
            {
                tails[index].transform.LookAt(tails[index - 1].transform);
                // E.g. with spacing 1.2 and a gap of 1.5 the segment moves speed × deltaTime,
                // about 0.08 at 60 fps, until the gap is 1.2 or less.
                if(! ((tails[index - 1].transform.position - tails[index].transform.position).magnitude <= spacing))
                {
                    tails[index].transform.Translate(Vector3.forward * speed * Time.deltaTime);
                }
                index--;
            }
            tails[0].transform.LookAt(snakeHead);
            if(! ((snakeHead.position - tails[0].transform.position).magnitude <= spacing))
            {
                tails[0].transform.Translate(Vector3.forward * speed * Time.deltaTime);
            }
        }
    }
    public virtual void createTail()
    {
        var tails = (from Transform c in transform where c.gameObject.tag.Equals("tail") select c).ToArray();
        // With no segments yet, the new one goes behind the head.
        Transform lastTail = snakeHead;
        if(tails.Length > 0)
        {
            lastTail = tails[tails.Length - 1];
        }
        if(lastTail!=null)
        {
            // Placed one unit back along the last piece's facing; as a new child it comes last in
            // the next query.
            Transform newTail = (Transform) Instantiate(snakeTail.transform,lastTail.position - lastTail.rotation * Vector3.forward,lastTail.rotation);
            newTail.parent = transform;
        }
    }
}
