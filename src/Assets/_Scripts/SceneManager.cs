/*
 * Lays out a 3x4 grid of cards from a shuffled list of six pair ids, then runs the matching loop.
 * A card click checks CanReveal and calls CardReveal, which fills the first slot and then the
 * second. Filling the second slot starts CheckMatch, which either scores the pair and marks both
 * cards matched, or turns a mismatched pair face down after half a second. Both slots are then
 * emptied, and CanReveal blocks further reveals until that happens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class SceneManager : MonoBehaviour
{
    // Start is called before the first frame update
    private float originalY; 
    public MemoryCard card;
    private int gridRows = 3;
    private int gridCols = 4;
    private float originalX = -3.0f;
    private float offsetX = 2.0f;
    private float offsetY = 2.5f;

    public Sprite[] images;
    private MemoryCard firstRevealedCard;
    private MemoryCard secondRevealedCard;

    /// <summary>
    /// Each id appears twice, one per card of a pair; ids also index images, so at least six
    /// sprites are needed.
    /// </summary>
    private int[] numbers = {0,0,1,1,2,2,3,3,4,4,5,5};
    public Text ScoreText;
    public Text StepText;
    private int Score;
    private int Step;
    public Image VictoryImage;

    void Start()
    {
        numbers = ShuffleCard(numbers);
        ArrangeCards();
    }

    // Update is called once per frame
    void Update()
    {

    }
    void ArrangeCards()
    {
        for(int i=0; i<gridRows; i++)
        {
            for(int j=0; j<gridCols; j++)
            {
                MemoryCard _card = Instantiate(card);
                // Row-major index, e.g. row 1, column 2 gives 1*4+2 = 6.
                _card.GetComponent<MemoryCard>().InitCardImage(numbers[i*gridCols + j], images[numbers[i*gridCols + j]]);
                _card.GetComponent<MemoryCard>().Unreveal();
                float posx = offsetX * j + originalX;
                // With originalY at its default 0, row 2, column 3 lands at x = 2*3-3 = 3, y =
                // 2.5*2 = 5.
                float posy = offsetY * i + originalY;
                _card.transform.position = new Vector3(posx, posy, 0);
               
                
            }
        }
    }

    int[] ShuffleCard(int[] numbers)
    {
        // The shuffle works on a copy, so the caller's array is not reordered.
        int[] newArray = numbers.Clone() as int[];
        for(int i=0; i<newArray.Length; i++)
        {
            int tmp = newArray[i];
            // The integer Range excludes its upper bound, so r picks from the not-yet-placed tail,
            // including i itself.
            int r = Random.Range(i, newArray.Length);
            newArray[i] = newArray[r];
            newArray[r] = tmp;
        }
        for(int i=0; i<newArray.Length; i++)
        {
            Debug.Log(newArray[i]);
        }
        return newArray;
    }

    public bool CanReveal()
    {
        return secondRevealedCard == null;
    }

    public void CardReveal(MemoryCard card)
    {
        if(firstRevealedCard == null)
        {
            firstRevealedCard = card;
        }
        else
        {
            secondRevealedCard = card;
            StartCoroutine(CheckMatch());
            // One step is counted per pair turned, whether or not it matches.
            Step += 1;
            StepText.text = "Step: " + Step.ToString();
        }
    }
    IEnumerator CheckMatch()
    {
        if(firstRevealedCard.getID() == secondRevealedCard.getID())
        {
            firstRevealedCard.Matched();
            secondRevealedCard.Matched();
            Score += 1;
            ScoreText.text = "Score: " + Score.ToString();
            Victory();
        }

        else
        {
            yield return new WaitForSeconds(0.5f);
            firstRevealedCard.Unreveal();
            secondRevealedCard.Unreveal();
        }
        // The slots are cleared only after the wait, which keeps CanReveal false during the delay.
        firstRevealedCard = null;
        secondRevealedCard = null;
    }

    private void Victory()
    {
        // 3*4/2 = 6 pairs must be scored.
        if(Score == gridCols*gridRows/2)
        {
            VictoryImage.gameObject.SetActive(true);
        }
    }
}
