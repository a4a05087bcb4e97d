/*
 * Makes a country tile a move target: HandleLocking, called by
 * MoveToWaypoint.UnlockCountriesToMove, sets the unlocked flag, sprite, animation and arrow. A
 * click on an unlocked tile tells the mover named in characterOnTurn to lock both candidate tiles,
 * build its route to this tile and start moving.
 */
using TMPro;
using UnityEngine;

public class MoveToCountryTileHandler : MonoBehaviour
{
    [SerializeField]
    private GameObject player;
    [SerializeField]
    private GameObject enemy;
    [SerializeField]
    private Sprite spriteLocked;
    [SerializeField]
    private Sprite spriteUnlocked;
    [SerializeField]
    private GameObject watchGameObject;
    public string characterOnTurn;
    public int countryIndex;
    public Animator animator;
    
    private bool _unlockToMove;
    private MoveToWaypoint _moveScriptPlayer;
    private MoveToWaypoint _moveScriptEnemy;
    private WatchAnimation _watchAnimation;
    private GameObject _hereHereArrow;

    void Start()
    {
        // Expects a child named HereHereArrow; it stays hidden until the tile is unlocked.
        _hereHereArrow = gameObject.transform.Find("HereHereArrow").gameObject;
        _moveScriptPlayer = player.GetComponent<MoveToWaypoint>();
        _moveScriptEnemy = enemy.GetComponent<MoveToWaypoint>();
        _watchAnimation = watchGameObject.GetComponent<WatchAnimation>();
        _hereHereArrow.SetActive(false);
    }

    private void OnMouseDown()
    {
        MoveToCountryTile();
    }

    public void MoveToCountryTile()
    {
        // The arrow is hidden on every click, even on a locked tile.
        _hereHereArrow.SetActive(false);
        if (!_unlockToMove)
        {
            return;
        }
        // Any name other than Player sends the enemy.
        var targetMoveScript = characterOnTurn == "Player" ? _moveScriptPlayer : _moveScriptEnemy;
        targetMoveScript.moveAllowed = true;
        // Both candidates are relocked before the route is built; BuildRoute still reads the
        // stored left handler to pick the direction.
        targetMoveScript.LockCountries(countryIndex);
        targetMoveScript.BuildRoute(countryIndex);
        _watchAnimation.SetHiddenState(true);
    }

    public void HandleLocking(bool unlock)
    {
        _unlockToMove = unlock;
        var targetSprite = unlock ? spriteUnlocked : spriteLocked;
        gameObject.transform.Find("Circle").transform.gameObject.GetComponent<SpriteRenderer>().sprite = targetSprite;
        animator.SetBool("CountryTileUnlocked", unlock);
        _hereHereArrow.SetActive(unlock);
    }
}
