/*
 * When an object tagged "MiniBus" enters this trigger, shows the progress bar, reveals the next
 * objective and a message two seconds later, then hides the current objective, message and
 * progress bar six seconds after that.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ObjectivesScript : MonoBehaviour
{
    public GameObject NextObjective;
    public GameObject CurrentObjective;
    public GameObject ProgressBar;
    public GameObject Message;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.collider.tag == "MiniBus")
        {
            ProgressBar.SetActive(true);
            // Entering again starts another chain with its own timers.
            StartCoroutine(WaitTime(2f));
        }
    }
    IEnumerator WaitTime(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        NextObjective.SetActive(true);
        Message.SetActive(true);
       
        // The wait starts after the reveal, so hiding comes about eight seconds after entry.
        StartCoroutine(HideQuestMessages(6f));
    }
    IEnumerator HideQuestMessages(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        CurrentObjective.SetActive(false);
        Message.SetActive(false);
        ProgressBar.SetActive(false);
    }
}
