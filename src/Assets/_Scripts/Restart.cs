using UnityEngine;
using UnityEngine.SceneManagement;

public class Restart : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void RestartGame()
    {
        // Fully qualified, because the project defines its own SceneManager class. Build index 0
        // is reloaded.
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
    }
}
