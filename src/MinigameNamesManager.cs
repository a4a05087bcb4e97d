/*
 * Runs a name-memory minigame: characters appear with their name bubbles for a first countdown,
 * then the bubbles are destroyed and tickets are shown one at a time, each with a shorter
 * countdown, while the public Match method counts right answers. Start builds the scene, and
 * Update drives a timer whose expiry calls HandleTimerEnd, which steps through phases held in the
 * rememberName, assignNames and endGame flags and the ticket cursor index. Match zeroes the timer
 * so the next frame moves on to the next ticket. After the last ticket EndGame publishes a win if
 * more than half were correct, then the return to the board.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

public class MinigameNamesManager : MonoBehaviour
{
    [SerializeField]
    private SpriteAtlas charactersAtlas;
    [SerializeField]
    private GameObject characterPrefab;
    [SerializeField]
    private SpriteAtlas nameBubblesAtlas;
    [SerializeField]
    private GameObject nameBubblePrefab;
    [SerializeField]
    private SpriteAtlas ticketsAtlas;
    [SerializeField]
    private GameObject ticketPrefab;
    [SerializeField]
    private Slider timerSlider;
    [SerializeField]
    private TextMeshProUGUI score;
    [SerializeField]
    private TextMeshProUGUI Instruction1;
    [SerializeField]
    private TextMeshProUGUI Instruction2;
    [SerializeField]
    private GameObject SFX;
    private MinigameNamesSFXController minigameNamesSFXController;

    /// <summary>
    /// Count of characters, bubbles and tickets to create; also the denominator of the score
    /// percentage.
    /// </summary>
    public int numberOfObjects;

    private int correct;
    private float timer;
    /// <summary>
    /// Length of the current phase: 10 seconds to memorise, then changed to 5 seconds per ticket by
    /// HandleTimerEnd.
    /// </summary>
    private float countdownTime = 10.0f;
    private bool isInitialized = false;
    /// <summary>
    /// Holds only tickets whose sprite was found in the ticket atlas; they are shuffled and shown
    /// in this order during naming.
    /// </summary>
    private List<GameObject> tickets = new List<GameObject>();
    private bool rememberName = false;
    private bool assignNames = false;
    private bool endGame = false;

    void Start()
    {
        InitializeGameobjects();
        Instruction1.gameObject.SetActive(true);
        Instruction2.gameObject.SetActive(false);
        score.gameObject.SetActive(false);
        isInitialized = true;
        rememberName = true;
        timer = countdownTime;
        minigameNamesSFXController = SFX.GetComponent<MinigameNamesSFXController>();
    }

    private void InitializeGameobjects() 
    {
        List<int> index = new List<int>();
        int i = 0;
        // Full visible width of an orthographic camera; characters are spread evenly with
        // numberOfObjects + 1 gaps. Example: size 5 and aspect 16/9 give a width of about 17.78,
        // and with 4 objects the gap is about 3.56, so x is about -5.33, -1.78, 1.78 and 5.33.
        float screenWidth = 2 * Camera.main.orthographicSize * Camera.main.aspect;
        float distance = screenWidth / (numberOfObjects + 1);
        // i advances only when a fresh sprite index is drawn, so the loop runs until
        // numberOfObjects distinct characters exist; the character atlas needs at least that many
        // sprites and the prefab a SpriteRenderer.
        while (i < numberOfObjects)
        {
            float xOffset = -screenWidth / 2 + (i + 1) * distance;
            GameObject character = Instantiate(characterPrefab, new Vector3(xOffset, -2, 0), Quaternion.identity);
            character.tag = "Character";
            GameObject nameBubble = Instantiate(nameBubblePrefab, new Vector3(xOffset+1, 0.5f, 0), Quaternion.identity);
            // Every ticket spawns at the same spot and is hidden below until its turn.
            GameObject ticket = Instantiate(ticketPrefab, new Vector3(0, 1, 0), Quaternion.identity);
            SpriteRenderer charSpriteRenderer = character.GetComponent<SpriteRenderer>();
            SpriteRenderer nameBubbleSpriteRenderer = nameBubble.GetComponent<SpriteRenderer>();
            SpriteRenderer ticketSpriteRenderer = ticket.GetComponent<SpriteRenderer>();

            if (charSpriteRenderer != null && charactersAtlas != null)
            {
                Sprite[] sprites = new Sprite[charactersAtlas.spriteCount];
                charactersAtlas.GetSprites(sprites);
                int randomIndex = UnityEngine.Random.Range(0, sprites.Length);
                // Each atlas index is used once, so no character repeats.
                if (!index.Contains(randomIndex))
                {
                    index.Add(randomIndex);
                    i++;
                    charSpriteRenderer.sprite = sprites[randomIndex];
                    character.name = sprites[randomIndex].name;
                
                    Sprite[] nameBubbleSprites = new Sprite[nameBubblesAtlas.spriteCount];
                    nameBubblesAtlas.GetSprites(nameBubbleSprites);
                    // Bubble and ticket sprites are tied to the character by identical sprite
                    // name; with no match, that bubble gets no sprite or tag, and that ticket
                    // stays out of the tickets list.
                    Sprite nameBubbleSprite = new List<Sprite>(nameBubbleSprites).Find(s => s.name == sprites[randomIndex].name);
                    if (nameBubbleSprite != null)
                    {
                        nameBubbleSpriteRenderer.sprite = nameBubbleSprite;
                        nameBubble.name = sprites[randomIndex].name;
                        nameBubble.tag = "NameBubble";
                    }

                    Sprite[] ticketSprites = new Sprite[ticketsAtlas.spriteCount];
                    ticketsAtlas.GetSprites(ticketSprites);
                    Sprite ticketSprite = new List<Sprite>(ticketSprites).Find(s => s.name == sprites[randomIndex].name);
                    if (ticketSprite != null)
                    {
                        ticketSpriteRenderer.sprite = ticketSprite;
                        ticket.name = sprites[randomIndex].name;
                        ticket.tag = "Ticket";
                        ticket.SetActive(false);
                        tickets.Add(ticket);
                    }
                }
                else
                {
                    // A repeated draw discards the three objects just made and retries the same
                    // slot.
                    Destroy(character);
                    Destroy(nameBubble);
                    Destroy(ticket);
                }
            }
        }        
    }

    /// <summary>
    /// Works by tag, so any other object tagged NameBubble is destroyed too.
    /// </summary>
    private void DeactivateNameBubbles()
    {
        GameObject[] nameBubbleObjects = GameObject.FindGameObjectsWithTag("NameBubble");
        foreach (var nameBubble in nameBubbleObjects)
        {
            Destroy(nameBubble);
        }
    }

    private void Update()
    {
        if (isInitialized && !endGame)
        {
            UpdateTimer();
            // UpdateTimer clamps the timer at zero; it is refilled from countdownTime after
            // HandleTimerEnd, which may have just changed that to 5.
            if (timer <= 0)
            {
                HandleTimerEnd();
                timer = countdownTime;
            }
        }
        // EndGame runs once: the flag is cleared and isInitialized is already false.
        if (endGame)
        {
            endGame = false;
            EndGame();
        }
    }

    /// <summary>
    /// The first expiry switches from memorising to naming and falls through into the naming branch
    /// in the same call, so the first ticket shows at once. Each later expiry destroys the shown
    /// ticket and shows the next. With 3 tickets, calls show tickets 0, 1 and 2; the fourth
    /// destroys ticket 2 and sets endGame.
    /// </summary>
    private void HandleTimerEnd()
    {
        if (rememberName)
        {
            DeactivateNameBubbles();
            rememberName = false;
            countdownTime = 5f;
            Instruction1.gameObject.SetActive(false);
            Instruction2.gameObject.SetActive(true);
            score.gameObject.SetActive(true);
            assignNames = true;
            ShuffleList();
            index = 0;
        }
        if (assignNames)
        {
            if (index == tickets.Count)
            {
                isInitialized = false;
                endGame = true;
                assignNames = false;
            }
            if (index - 1 >= 0)
            {
                Destroy(tickets[index - 1]);
            }
            // Checked again because the end test above may have just cleared it; otherwise
            // tickets[index] would be read one past the end.
            if (assignNames)
            {
                tickets[index].SetActive(true);
                index++;
            }
        }
    }

    private void UpdateTimer()
    {
        timer -= Time.deltaTime;
        timer = Mathf.Max(0, timer);
        if (timerSlider != null)
        {
            // The slider shows the fraction left, e.g. 2.5 s of 5 gives 0.5.
            timerSlider.value = timer / countdownTime;
        }
    }

    /// <summary>
    /// Zeroing the timer makes the next Update end the current ticket early. Score example: 3
    /// correct of 5 gives 60.0%.
    /// </summary>
    public void Match(bool matched)
    {
        timer = 0f;
        if (matched)
        {
            correct++;
            float percentage = (float)correct / numberOfObjects * 100;
            score.text = $"Correct Answers: {correct}/{numberOfObjects} ({percentage:0.0}%)";
            minigameNamesSFXController.Correct();
        }
        else
        {
            minigameNamesSFXController.Incorrect(); 
        }

    }
    
    /// <summary>
    /// Cursor into tickets: the next ticket to show, one past the ticket shown now.
    /// </summary>
    private int index = 0;

    /// <summary>
    /// Fisher–Yates shuffle: the int overload of Random.Range excludes n, so slot i swaps with a
    /// slot from i to the end.
    /// </summary>
    private void ShuffleList()
    {
        int n = tickets.Count;
        for (int i = 0; i < n - 1; i++)
        {
            int randomIndex = UnityEngine.Random.Range(i, n);
            (tickets[randomIndex], tickets[i]) = (tickets[i], tickets[randomIndex]);
        }
    }

    private void EndGame()
    {
        // A win needs strictly more than half: 3 of 5 is 60% and wins, 2 of 4 is 50% and loses.
        float percentage = (float)correct / numberOfObjects * 100;
        if (percentage > 50)
        {
            EventsResolutions.onMinigameResolution.Publish(true);
        }
        if (percentage <= 50)
        {
            EventsResolutions.onMinigameResolution.Publish(false);
        }
        EventsResolutions.onEnteringMainBoard.Publish("MinigameNamesScene");    
        DeactivateLeftCharacters();
    }

    /// <summary>
    /// Characters outlive the game, so they are removed here by tag.
    /// </summary>
    private void DeactivateLeftCharacters()
    {
        GameObject[] characterObjects = GameObject.FindGameObjectsWithTag("Character");
        foreach (var character in characterObjects)
        {
            Destroy(character);
        }
    }
}
