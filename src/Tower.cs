/*
 * Handles enemies and snakes reaching the tower. A living enemy or a snake head entering the
 * trigger is killed or removed; then, unless a collapse is pending, either one slice collapses
 * after 2 s while the camera sweeps, or with no slice left the player dies and the level reloads
 * 10 s later. The collapsing flag is shared by the trigger and CollapseLayer. CollapseLayer blasts
 * the area, killing enemies and pushing every rigidbody; GameOver records the score before
 * reloading scene 0.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Array = System.Array;
[System.Serializable]
public class Tower : MonoBehaviour
{
    public float explosionRadius = 20;
    public float explosionPower = 50;
    public ParticleSystem explosion;
    public AudioClip explosionSound;
    private bool collapsing;
    public GameObject mainCamera;
    public GameObject secondCamera;
    public virtual void Start()
    {
    }
    public virtual void OnTriggerEnter(Collider hit)
    {
        if(hit.gameObject.tag.Equals("Enemy") || hit.gameObject.name.Equals("Head"))
        {
            if(hit.gameObject.tag.Equals("Enemy"))
            {
                EnemyAI enemyCode = (EnemyAI) hit.gameObject.GetComponent(typeof(EnemyAI));
                // An already dead enemy, such as one pushed in by a blast, neither dies twice nor
                // costs a layer.
                if(!enemyCode.IsAlive())
                {
                    return ;
                }
                enemyCode.Die();
            }
            else
            {
                if(hit.gameObject.name.Equals("Head"))
                {
                    // The head's parent is the whole snake, removed at once.
                    Destroy(hit.transform.parent.gameObject,0);
                }
            }
            // The intruder is still removed while a collapse is pending, but no second layer is
            // lost.
            if(collapsing)
            {
                return ;
            }
            // Slices are found by name; when none remain this hit is the final one.
            GameObject layer = GameObject.Find("TowerSlice");
            if(layer!=null)
            {
                TriggerCameraRun();
                audio.Play();
                collapsing = true;
                Invoke("CollapseLayer",2);
            }
            else
            {
                collapsing = true;
                TriggerPlayerDead();
                Invoke("GameOver",10);
            }
        }
    }
    public virtual void CollapseLayer()
    {
        explosion.Play();
        audio.PlayOneShot(explosionSound,1f);
        // Cleared before the blast so the next arrival can start another collapse.
        collapsing = false;
        GameObject layer = GameObject.Find("TowerSlice");
        if(layer!=null)
        {
            Destroy(layer);
        }
        Vector3 explosionPos = transform.position;
        Collider[] colliders = Physics.OverlapSphere(explosionPos,explosionRadius);
        print("Enemy problem!");
        foreach(Collider hit in colliders)
        {
            if(hit==null)
            {
                continue;
            }
            // Only bodies with a rigidbody are affected; an Enemy-tagged one must carry EnemyAI,
            // and a Head must carry moveSnake.
            if(hit.rigidbody!=null)
            {
                if(hit.gameObject.tag.Equals("Enemy"))
                {
                    EnemyAI enemyCode = (EnemyAI) hit.gameObject.GetComponent(typeof(EnemyAI));
                    if(enemyCode.IsAlive())
                    {
                        enemyCode.Die();
                    }
                }
                else
                {
                    if(hit.gameObject.name.Equals("Head"))
                    {
                        moveSnake snakeCode = (moveSnake) hit.gameObject.GetComponent(typeof(moveSnake));
                        snakeCode.Explode(explosionPower,explosionPos,explosionRadius,0);
                    }
                }
                // Every affected body, killed or not, is also pushed outward.
                hit.rigidbody.AddExplosionForce(explosionPower,explosionPos,explosionRadius,0);
            }
        }
    }
    public virtual void TriggerCameraRun()
    {
        GameObject cameraAnimator = GameObject.Find("CollapseCameraAnimator");
        GameObject mainCam = GameObject.Find("Main Camera");
        // The camera gets the tower as target and switches to snapping while the collapse animator
        // plays for 4 s.
        PlayerCamera camera = (PlayerCamera) mainCam.GetComponent(typeof(PlayerCamera));
        camera.PlayerControlEnabled(false);
        camera.target = transform;
        cameraAnimator.animation.Play();
        CancelInvoke("EndCameraRun");
        Invoke("EndCameraRun",4);
    }
    public virtual void EndCameraRun()
    {
        GameObject mainCam = GameObject.Find("Main Camera");
        PlayerCamera camera = (PlayerCamera) mainCam.GetComponent(typeof(PlayerCamera));
        camera.target = GameObject.Find("CameraTarget").transform;
        camera.PlayerControlEnabled(true);
        GameObject cameraAnimator = GameObject.Find("CollapseCameraAnimator");
        cameraAnimator.animation.Stop();
    }
    public virtual void TriggerPlayerDead()
    {
        ((Player) GameObject.Find("PlayerPivot").GetComponent(typeof(Player))).Die();
    }
    public virtual void GameOver()
    {
    //Load level again!
        GameObject score = GameObject.Find("ScoreCounter");
        GameObject player = GameObject.Find("PlayerPivot");
        // A missing score object or component only skips saving; the level still reloads.
        if((score!=null)&&(player!=null))
        {
            ScoreCounter counter = (ScoreCounter) score.gameObject.GetComponent(typeof(ScoreCounter));
            Player playerCode = (Player) player.gameObject.GetComponent(typeof(Player));
            if((counter!=null)&&(playerCode!=null))
            {
                counter.addScore(playerCode.score);
            }
        }
        Application.LoadLevel(0);
    }
}
