/*
 * Counts presses of a spawn button, each one playing the falling-bricks sound and locking the
 * button for 2 seconds while the number indicators update. After the third press it schedules
 * MoveBalances, which moves two lifts in opposite directions and triggers the animators.
 * isSpawning blocks re-entry during the lock. Unsubscribing at the limit keeps spawnCount from
 * passing 3.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BalanceKranesMover : BaseBehaviour
{
    [SerializeField]
    private MechanismButton spawnButton;
    public Lift balance1Lift;
    public Lift balance2Lift;

    private uint spawnCount;
    private uint maxSpawnCount = 3;

    public Animator[] animators;
    private bool isSpawning = false;

    public GameObject[] numbers;
    private AudioSource briksFallSound;

    // Use this for initialization
    void Awake()
    {
        numbers[0].SetActive(true);
        numbers[1].SetActive(false);
        numbers[2].SetActive(false);
    }

    void Start()
    {
        spawnButton.OnClick += Spawned;
        briksFallSound = GetComponent<AudioSource>();
    }

    void Spawned()
    {
        if (isSpawning)
            return;

        briksFallSound.Play();
        spawnCount++;
        isSpawning = true;
        spawnButton.Disable();

        // Passing 1000 matches no index, so every number object is hidden during the 2-second
        // lock.
        ShowActiveNumber(1000);

        StartCoroutine(CreateDelayCoroutine(2, () =>
        {
            // The button is re-enabled only while presses remain, so it comes back after presses 1
            // and 2 but not after press 3.
            if (spawnCount < maxSpawnCount)
            {
                spawnButton.Undisable();
            }
            isSpawning = false;
            ShowActiveNumber(spawnCount);
        }));



        if (spawnCount >= maxSpawnCount)
        {
            spawnButton.OnClick -= Spawned;
            StartCoroutine(CreateDelayCoroutine(2, MoveBalances));
            
        }
    }

    void ShowActiveNumber(uint number)
    {
        int i = 0;
        foreach (GameObject o in numbers)
        {
            o.SetActive(i == number);
            i++;
        }
    }

    void MoveBalances()
    {
        StartCoroutine(balance1Lift.Move(MoveDirection.Up));
        StartCoroutine(balance2Lift.Move(MoveDirection.Down));
        foreach (Animator animator in animators)
        {
            animator.SetTrigger("moving");
            // By the time this runs spawnCount is 3, so the second trigger is moving_3.
            animator.SetTrigger(@"moving_" + spawnCount);
        }
    }
}
