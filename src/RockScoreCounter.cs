/*
 * Adds points for each hit to the player found at Start, with a bonus that grows every second hit.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Array = System.Array;
[System.Serializable]
public class RockScoreCounter : MonoBehaviour
{
    public Player player;
    public virtual void score()
    {
        hitcount++;
        // Integer division: hits 1 to 4 score 1, 2, 2 and 3 points as bonus climbs 0, 1, 1, 2.
        if(hitcount / 2 > bonus)
        {
            bonus++;
        }
        Player playerCode = (Player) player.gameObject.GetComponent(typeof(Player));
        playerCode.score += bonus + 1;
    }
    public virtual void Start()
    {
        player = (Player) Object.FindObjectOfType(typeof(Player));
    }
    public int bonus;
    public int hitcount;
}
