/*
 * Drives a bot car as a small state machine. StartBot arms it in waiting. Update then advances one
 * shared timer and steers the RCC AI target. SearchNewtarget, OnTriggerEnter and DriveAway move
 * the bot between attacking another car and retreating to a spawn point. mineTimer is reused by
 * every state, so each transition resets it.
 */
using System;
using UnityEngine;

public class CarAttak : MonoBehaviour
{
    public RCCAICarController RCCAI;
    private GameObject target;
    public GameObject selfGO;
    private int maxDamage;
    private Rigidbody selfRB;
    /// <summary>
    /// Start reads the instance again, replacing the reference taken when the component was
    /// created.
    /// </summary>
    private GameManager gameManagerSkript = GameManager.instance;
    private Transform wayAwayTarget;
    [SerializeField]
    private State state;
    private float mineTimer;
    private float timeWait;
    /// <summary>
    /// Counts 0.1 s attack ticks; SearchNewtarget resets it to 0.
    /// </summary>
    private int timerToChengeTarget;
    public CarInList carSelfinList;
    /// <summary>
    /// Update does nothing until StartBot clears this flag.
    /// </summary>
    private bool unactive = true;
    private GameObject previousTarget;

    [SerializeField]
    private enum State
    {
        waiting,
        attak,
        die,
        driveaway,
    }

    private void Start()
    {
        gameManagerSkript = GameManager.instance;
    }

    public void StartBot(int maxDamage)
    {
        state = State.waiting;
        // The first target search comes 3 to 5 seconds after StartBot.
        timeWait = UnityEngine.Random.Range(3f, 5f);
        unactive = false;
        this.maxDamage = maxDamage;
        selfRB = selfGO.GetComponent<Rigidbody>();
    }


    void Update()
    {
        if (unactive)
            return;
        // A destroyed car stops: die does nothing.
        if (!carSelfinList.carHP.alive)
            state = State.die;
        mineTimer += Time.deltaTime;

        switch(state)
        {
            case State.waiting:
                if(mineTimer>timeWait)
                {
                    SearchNewtarget();
                    mineTimer = 0;
                }

                break;
            case State.attak:
                // Steering refreshes at most once per 0.1 s; after 51 ticks (at least 5.1 s) the
                // bot chooses a target again.
                if(mineTimer>0.1f)
                {
                    RCCAI.target = target.transform.position;
                    mineTimer = 0;

                    timerToChengeTarget++;
                    if(timerToChengeTarget>50)
                    {
                        SearchNewtarget();
                        mineTimer = 0;
                    }
                }

                break;
            case State.driveaway:
                // The arrival test runs only on frames whose count is a multiple of 20; the 7 s
                // timeout below covers a point never reached within 7 units.
                if(Time.frameCount%20==0)
                {
                    RCCAI.target = wayAwayTarget.position;

                    if (Math.Abs(Vector3.Distance(wayAwayTarget.position, transform.position)) < 7)
                    {
                        mineTimer = 0;
                        SearchNewtarget();
                    }
                }
                if (mineTimer > 7)
                {
                    mineTimer = 0;
                    SearchNewtarget();
                }

                break;
            case State.die:

                break;

        }

    }

    private void SearchNewtarget()
    {
        timerToChengeTarget = 0;


        float distanceToTarget = 0;
        float distanceToTargetHelpet = 0;

        for (int i = 0; i < gameManagerSkript.carList.Count; i++)
        {
            if(gameManagerSkript.carList[i].GO!=selfGO)
            {
                // Each other car is scored by its distance from a point 5 units along world
                // forward from this car, and the largest score wins, so the farthest car becomes
                // the target: cars at 12 and 30 give the one at 30.
                distanceToTargetHelpet = Math.Abs(Vector3.Distance((transform.position + Vector3.forward * 5), gameManagerSkript.carList[i].GO.transform.position));

                // A car below y 0 gets a huge negative score that can never beat the starting best
                // of 0, so it is skipped; if no car qualifies, target keeps its previous value.
                if (gameManagerSkript.carList[i].GO.transform.position.y < 0)
                    distanceToTargetHelpet -= 1000000;
                    
                if (distanceToTargetHelpet > distanceToTarget)
                {
                    distanceToTarget = distanceToTargetHelpet;
                    target = gameManagerSkript.carList[i].GO;
                }
            }
        }
        StartDriveToTarget();
    }
    private void StartDriveToTarget()
    {
        state = State.attak;
        RCCAI.target = target.transform.position;
    }

    private void OnTriggerEnter(Collider other)
    {
        // previousTarget blocks repeated hits on the same car until CoolDown clears it. A destroyed
        // car, already out of carList, deals no damage.
        if(carSelfinList.carHP.alive && other.tag=="CarBody" && other.gameObject != selfGO && other.gameObject != previousTarget)
        {
            previousTarget = other.gameObject;
            StartCoroutine(CoolDown(previousTarget));

            Rigidbody targetRB = other.GetComponent<Rigidbody>();
            // This is the size of the velocity difference: head-on at 4 each gives 8 and passes,
            // while two cars moving together at 20 give 0.
            float relativeSpeed = Math.Abs(Vector3.Distance(selfRB.velocity, targetRB.velocity));

            if (relativeSpeed>5)
            {
                if (Math.Abs(selfRB.velocity.magnitude) > 5)
                {
                    // Worked example: speed 10, maxDamage 30, multiplier 0.01 gives 3, under the
                    // cap of 10; with a multiplier of 1 it gives 300, clamped to 10.
                    float damage = Math.Abs(selfRB.velocity.magnitude) * maxDamage*gameManagerSkript.damageMulnipl;
                    damage = Mathf.Clamp(damage, 0, maxDamage / 3f);

                    // The int cast truncates, so 3.9 deals 3.
                    other.GetComponent<CarHP>().TakeDamage((int)damage);
                    gameManagerSkript.UpAggro(carSelfinList);
                    DriveAway();
                }

            }
        }
    }

    private void DriveAway()
    {
        state = State.driveaway;

        Transform[] spavnPointsTrasform = gameManagerSkript.spavnManagerScript.spavnPoints;
        // Range with int bounds excludes the upper bound, so the first pick is 0 to 6.
        int randomNumber = UnityEngine.Random.Range(0, 7);
        // On each pass, while the current point lies within 5 units of this car, the index moves
        // to the next point, wrapping 8 back to 0.
        for (int i = 0; i < spavnPointsTrasform.Length; i++)
        {
            if (Math.Abs(Vector3.Distance(spavnPointsTrasform[randomNumber].position, gameObject.transform.position)) < 5)
            {
                randomNumber++;
                if (randomNumber >= 8)
                    randomNumber = 0;
            }
        }
        wayAwayTarget = spavnPointsTrasform[randomNumber];

        // This lowered, clamped point holds only until Update's next 20th-frame tick replaces it
        // with the spawn point's own position.
        Vector3 _target = wayAwayTarget.transform.position + Vector3.down * 8;
        _target = new Vector3(Mathf.Clamp(_target.x, -90, 90), _target.y, Mathf.Clamp(_target.z, -90, 90));
        RCCAI.target = _target;
    }
    
    /// <summary>
    /// Releases the one-second block on hitTarget.
    /// </summary>
    System.Collections.IEnumerator CoolDown(GameObject hitTarget)
    {
        yield return new WaitForSeconds(1f);
        // A later hit on another car keeps its own block.
        if (previousTarget == hitTarget)
            previousTarget = null;
    }


}
