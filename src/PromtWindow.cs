/*
 * Shows modal message prompts through a lazily created singleton that survives scene loads. Open
 * instantiates the "SingleButtonPromt" resource under the singleton and writes the message into
 * it. It wires the confirm button to destroy that one prompt. Each call creates a new prompt, so
 * several can be open at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class PromtWindow : MonoBehaviour
{
    public static PromtWindow _instance;
    public static PromtWindow instance {
        get {
            if (_instance == null) {
                // The first access creates a bare GameObject to host the component, and
                // DontDestroyOnLoad keeps it and its child prompts alive when a caller loads a new
                // scene right after opening a prompt.
                _instance = new GameObject().AddComponent<PromtWindow>();
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }
    public static void Open(string message) {
        instance.OpenSingleButtonPromt(message);
    }

    public void OpenSingleButtonPromt(string message) {
        GameObject go = Instantiate(Resources.Load("SingleButtonPromt")) as GameObject;
        go.transform.SetParent(this.transform);
        go.transform.Find("PromtBackground/BlackPanel/PromtText").GetComponent<Text>().text = message;

        // The confirm button is looked up under the text object, so the prefab hierarchy must
        // match this path exactly or Find returns null.
        go.transform.Find("PromtBackground/BlackPanel/PromtText/ButtonGroup/ComfirmButton").GetComponent<Button>().onClick.AddListener(() =>
        {
            Destroy(go);
        });
    }
}
