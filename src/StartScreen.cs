/*
 * Backs the start screen: it loads a named scene, saves the entered player name and shows the
 * story, and quits the game.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StartScreen : MonoBehaviour
{

    string pname;
    public Text story;

    public void LoadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName); 
    }

    public void ToStory(InputField playerName)
    {
        pname = playerName.text.Trim();
        // A blank or whitespace-only entry falls back to a fixed default name, and the result is
        // saved under PlayerName, which PlayerController reads.
        if (pname == string.Empty)
        {
            pname = "Mr. Hunt";
        }
        PlayerPrefs.SetString("PlayerName", pname);
        story.text = 
            "The End times were nigh, after Trump had won the US presidential election he started demeaning people he deemed less civilized. One such group was a peaceful tribe of herbivores, who President Trump blamed for being savages. The Tribe became furious, and decided to revel in Trump’s definition of them, kidnapping the local peace corps worker to partake as the main course in their ancient ritual of human devouring. There was only one man who could stop them, the significant other of the kidnapped woman, " + 
            pname + 
            "...";
    }

    public void QuitGame()
    {
        // Has no effect inside the Unity Editor.
        Application.Quit();
    }
}
