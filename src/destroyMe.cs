using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class destroyMe : MonoBehaviour
{
    public float deathtimer = 10f;
    private float timer = 0.0f;


    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Counts scaled time, so a zero timeScale delays removal; a deathtimer of zero or less
        // removes on the first frame.
        timer += Time.deltaTime;
        if (timer >= deathtimer)
        {
            Destroy(gameObject);
        }

    }


}
