/*
 * Loads the scene named in NextLevel when an object tagged Player collides with this one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Level2 : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D collision) {
        if(collision.gameObject.tag == "Player") {
            SceneManager.LoadScene(NextLevel);
            Debug.Log("working ??? ");
        }
    }

    public string NextLevel;
}
