/*
 * Moves a board piece around a ring of country tiles. Start maps tiles by name and their handlers
 * by countryIndex; UnlockCountriesToMove opens the two tiles a rolled number of steps away on each
 * side, a tile click calls LockCountries and BuildRoute, and Update walks the queued tile names
 * one by one while moveAllowed is set. When the queue empties it stops, records the country and,
 * for the object named Player, asks TurnController to show the arrival screen.
 */
using System.Collections.Generic;
using UnityEngine;

public class MoveToWaypoint : MonoBehaviour
{
    [SerializeField]
    public float moveSpeed = 1f;
    [SerializeField]
    public string countryToMove = "Slovakia";
    [SerializeField]
    public string currentCountry = "Slovakia";
    [SerializeField]
    public int numberOfCountries = 15;
    [SerializeField]
    public bool traveling;
    [SerializeField]
    public bool moveAllowed;
    [SerializeField]
    private BoardSFXController sfxController;
    [SerializeField]
    private float stepSFXFrequency = 4.0f;
    private float stepSFXTimer = 0f;
    
    private IDictionary<string,GameObject> _countryTiles = new Dictionary<string, GameObject>();
    private IDictionary<int, MoveToCountryTileHandler> _countryMovingHandlers = new Dictionary<int, MoveToCountryTileHandler>();
    private Queue<string> _currentPath = new ();
    
    public Animator animator;

    /// <summary>
    /// Dictionary.Add throws on a repeated key, so tile names and countryIndex values must each be
    /// unique.
    /// </summary>
    private void InitWaypointsDict()
    {
        foreach (var countryTile in GameObject.FindGameObjectsWithTag("CountryTile"))
        {
            var targetScript = countryTile.transform.GetComponent<MoveToCountryTileHandler>();
            _countryMovingHandlers.Add(targetScript.countryIndex, targetScript);
            _countryTiles.Add(countryTile.name, countryTile);
        }
    }
    
    /// <summary>
    /// Ring position of the piece; Start sets it to 0, and BuildRoute sets it to the destination
    /// before the walk finishes.
    /// </summary>
    public int _currentCountryIndex;
    public MoveToCountryTileHandler countryClickHandlerLeft;
    public MoveToCountryTileHandler countryClickHandlerRight;

    void Start()
    {
        InitWaypointsDict();
        // The position comes from currentCountry while the index is fixed at 0, so both must
        // describe the same tile.
        transform.position = _countryTiles[currentCountry].transform.position;
        _currentCountryIndex = 0;
    }

    void Update()
    {
        if (moveAllowed)
        {
            traveling = true;
            RotateTowardsTarget();
            transform.position = Vector2.MoveTowards(transform.position, _countryTiles[countryToMove].transform.position, moveSpeed * Time.deltaTime);
            // MoveTowards lands exactly on the target, so equality is reached; then the next
            // queued tile becomes the target, or movement ends when none remain.
            if (transform.position == _countryTiles[countryToMove].transform.position)
            {
                if (_currentPath.Count == 0)
                {
                    StopMovement();
                    if (gameObject.name == "Player")
                    {
                        TurnController.Instance.ShowArrivalScreen();
                    }
                }
                else
                {
                    // Facing resets at each waypoint, and RotateTowardsTarget flips it again only
                    // when the next tile lies to the right.
                    transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                    countryToMove = _currentPath.Dequeue();
                }
            }
        }

        animator.SetBool("Traveling", traveling);

        if (traveling)
        {
            stepSFXTimer += Time.deltaTime;
            // The step interval shrinks as speed grows: frequency 4 at speed 2 plays a step every
            // 2 seconds, named by the parent object.
            if (stepSFXTimer >= stepSFXFrequency / moveSpeed)
            {
                stepSFXTimer = 0.0f;
                sfxController.Step(transform.parent.name);
            }
        }
    }

    /// <summary>
    /// Example with 15 countries: at index 14 a roll of 3 unlocks right index 2 and left index 11.
    /// Both handlers are stored for LockCountries and BuildRoute and told which piece moves.
    /// </summary>
    public void UnlockCountriesToMove(int generatedNumber)
    {
        var indexToUnlockRight = GetIndexToRight(_currentCountryIndex, generatedNumber);
        var indexToUnlockLeft = GetIndexToLeft(_currentCountryIndex, generatedNumber);
        countryClickHandlerRight = _countryMovingHandlers[indexToUnlockRight];
        countryClickHandlerLeft = _countryMovingHandlers[indexToUnlockLeft];
        countryClickHandlerLeft.HandleLocking(true);
        countryClickHandlerRight.HandleLocking(true);
        countryClickHandlerLeft.characterOnTurn = gameObject.name;
        countryClickHandlerRight.characterOnTurn = gameObject.name;
    }

    /// <summary>
    /// The argument is unused; the two handlers unlocked last are relocked.
    /// </summary>
    public void LockCountries(int chosenCountryIndex)
    {
        countryClickHandlerLeft.HandleLocking(false);
        countryClickHandlerRight.HandleLocking(false);
    }

    /// <summary>
    /// Queues tile names from the current tile to the destination one step at a time: the left
    /// handler's index walks left, anything else walks right. With 15 countries, from 1 to left 13
    /// the queue is tiles 1, 0, 14, 13. The first entry is only peeked, so Update reaches it,
    /// dequeues it and heads on.
    /// </summary>
    public void BuildRoute(int destinationIndex)
    {
        var counter = _currentCountryIndex;
        _currentPath.Enqueue(_countryMovingHandlers[_currentCountryIndex].name);
        if (destinationIndex == countryClickHandlerLeft.countryIndex)
        {
            while (counter != destinationIndex)
            {
                counter = GetIndexToLeft(counter, 1);
                _currentPath.Enqueue(_countryMovingHandlers[counter].name);
            }
        }
        else
        {
            while (counter != destinationIndex)
            {
                counter = GetIndexToRight(counter, 1);
                _currentPath.Enqueue(_countryMovingHandlers[counter].name);
            }
        }
        countryToMove = _currentPath.Peek();
        _currentCountryIndex = destinationIndex;
    }

    private void RotateTowardsTarget()
    {
        if (_countryTiles[countryToMove].transform.position.x - transform.position.x > 0)
        {
            transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
        }
    }

    private void StopMovement()
    {
        moveAllowed = false;
        traveling = false;
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        currentCountry = countryToMove;
    }

    /// <summary>
    /// Adding numberOfCountries keeps the value non-negative before the modulo: (1 - 3 + 15) % 15 =
    /// 13.
    /// </summary>
    private int GetIndexToLeft(int currentNumber, int subtraction)
    {
        return (currentNumber - subtraction + numberOfCountries) % numberOfCountries;
    }

    private int GetIndexToRight(int currentNumber, int addition)
    {
        return (currentNumber + addition) % numberOfCountries;
    }
}
