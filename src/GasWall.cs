/*
 * Periodically vents gas and burns the player's car if it is directly below the vent during a
 * release. Start gets the AudioSource and ParticleSystem on this object and launches StartLoop.
 * After an optional delay, StartLoop repeats a cycle: play the bar's "CollectEnergy" animation,
 * wait two seconds, run Release for closedTime seconds, then wait openTime minus two. Release sets
 * isRealising, and Update reads it each frame to cast a one-unit ray downward. The first
 * "car_body" hit burns the player and sets playerIsBurnt, so the burn fires at most once.
 */
using System.Collections;
using UnityEngine;

public class GasWall : BaseBehaviour
{
    public float openTime = 5f;
    public float closedTime = 2f;
    public Animator steelBarAnimator;
    public float startDelay;

    private AudioSource gasReleaseSound;
    private ParticleSystem gasStream;

    private bool isRealising;
    private bool playerInDangerZone;
    private bool playerIsBurnt;

    public bool isFreeze;

    void Start()
    {
        gasReleaseSound = GetComponent<AudioSource>();
        gasStream = GetComponent<ParticleSystem>();

        StartCoroutine(StartLoop());
    }

    void Update()
    {
        // Rays are cast only while gas is flowing, and never again after a burn, because
        // playerIsBurnt is not cleared anywhere here.
        if (!isRealising || playerIsBurnt)
        {
            return;
        }

        RaycastHit2D[] hits = Physics2D.RaycastAll(transform.position, Vector2.down, 1);

        if (hits != null)
        {
            foreach (RaycastHit2D hit in hits)
            {
                if (hit.collider.CompareTag("car_body"))
                {
                    playerIsBurnt = true;
                    BurnPlayer(Player.instance);
                    break;
                }
            }
        }
    }

    void BurnPlayer(Player player)
    {
        player.Burn();
        LevelManager.instance.DesperateSituation();
    }

    private IEnumerator StartLoop()
    {
        if (startDelay > 0)
        {
            yield return new WaitForSeconds(startDelay);
        }

        while (true)
        {
            // While isFreeze is set the loop idles one frame at a time, and it starts a new cycle
            // as soon as the flag is cleared.
            if (isFreeze)
            {
                yield return null;
                continue;
            }

            steelBarAnimator.Play("CollectEnergy");
           
            yield return new WaitForSeconds(2f);
            // Checked after the two-second charge, so a completed level ends the loop before
            // another release starts.
            if (LevelManager.instance.isLevelCompleted)
            {
                yield break;
            }
            yield return StartCoroutine(Release(closedTime));
            
            // With the defaults, one cycle lasts 2 s of charging, 2 s of gas (closedTime) and 5 −
            // 2 = 3 s of waiting, which is 7 s in all.
            yield return new WaitForSeconds(openTime - 2f);
        }
    }

    private IEnumerator Release(float time)
    {
        if(gasReleaseSound)
            gasReleaseSound.Play();
        gasStream.Play();
        isRealising = true;

        // Hands the stop step to CreateDelayCoroutine with the release time and waits on that
        // coroutine, so StartLoop resumes only after it has finished.
        yield return StartCoroutine(CreateDelayCoroutine(time, () => {
            if(gasReleaseSound)
                gasReleaseSound.Stop();
            gasStream.Stop();
            isRealising = false;
        }));
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("car_body"))
        {
            print("!!! BURN !!!");
            playerInDangerZone = true;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("car_body"))
        {
            print("!!! BURN OUT !!!");
            playerInDangerZone = false;
        }
    }
}
