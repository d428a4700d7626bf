/*
 * Keeps the first instance of this component alive across scene loads and destroys the GameObject
 * of any later copy.
 */
using UnityEngine;

public class GameSparksManager : MonoBehaviour
{
    static GameSparksManager instance = null;
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
