/*
 * A clickable card that swaps its SpriteRenderer between a shared back sprite and its own face
 * sprite, and reports each reveal to the SceneManager found in the scene. InitCardImage must run
 * before Reveal, since the face sprite is set only there.
 */
using UnityEngine;

public class MemoryCard : MonoBehaviour
{
    public enum CardState
    {
        Reveal, Unreveal, Matched
    }
    
    public Sprite cardbackImage;
    private Sprite cardImage;
    // check card in game
    CardState cardState = CardState.Unreveal;

    private int ID;
    // Start is called before the first frame update
    private SceneManager sceneManager;
    void Start()
    {
        sceneManager = FindObjectOfType<SceneManager>().GetComponent<SceneManager>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void OnMouseDown()
    {
        // A click counts only while the card is face down and the manager has no second card
        // pending.
        if(cardState == CardState.Unreveal && cardState != CardState.Matched && sceneManager.CanReveal()){
            Reveal();
            // The face is shown before the manager is told, so a pair stays visible while it is
            // checked.
            sceneManager.CardReveal(this);
        }
    }
    public void InitCardImage(int id, Sprite image )
    {
        this.ID = id;
        cardImage = image;
        Debug.Log("ID:" + id);
    }

    public void Unreveal()
    {
        GetComponent<SpriteRenderer>().sprite = cardbackImage;
        cardState = CardState.Unreveal;
    }

    public void Reveal()
    {
        GetComponent<SpriteRenderer>().sprite = cardImage;
        cardState = CardState.Reveal;
    }

    /// <summary>
    /// The face sprite stays shown; as the state is no longer Unreveal, later clicks are ignored.
    /// </summary>
    public void Matched()
    {
        cardState = CardState.Matched;
    }

    public int getID()
    {
        return this.ID;
    }
}
