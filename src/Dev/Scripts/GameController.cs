/*
 * Runs each level. At start it collects the relays, the heroes and the Finish object. Then, every
 * frame, it checks whether a chain of relays links the two heroes. While they are linked, energy
 * refills to capacity and the chain is drawn through the Current line renderer; while they are
 * not, energy drains by frame time. An empty meter reloads the level and two arrived heroes load
 * the next one, each after setting Finish's Dead animator flag and waiting 1.2 seconds.
 */
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

public class GameController : MonoBehaviour
{
    public GameObject[] relays, heros;
    public GameObject white;
    public LineRenderer current;
    public int level;
    /// <summary>
    /// Counts the heroes standing in a Protal trigger; TriggerEvents raises and lowers it.
    /// </summary>
    public int arrivedCnt;
    public bool dead;
    public float maxLength = 3f;
    public float capacity;
    public List<GameObject> links;

    /// <summary>
    /// Seconds left without a link; it resets to capacity whenever a link exists.
    /// </summary>
    private float energy;

    // Start is called before the first frame update
    void Start()
    {
        dead = false;
        energy = capacity;
        current = GameObject.Find("Current").GetComponent<LineRenderer>();
        white = GameObject.FindGameObjectWithTag("Finish");
        relays = GameObject.FindGameObjectsWithTag("Relay");
        heros = GameObject.FindGameObjectsWithTag("Player");
        arrivedCnt = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // The win check runs before the energy check, so arriving with an empty meter still
        // passes.
        if (arrivedCnt == 2)
        {
            Over(true);
            return;
        }

        if (energy < 0f)
        {
            Over(false);
            return;
        }

        if (checkConnection())
        {
            energy = capacity;

        }
        else
        {
            energy -= Time.deltaTime;
        }
    }
    public void Over(bool pass)
    {
        // dead makes sure only one scene load is ever scheduled; the player scripts also stop
        // reading input once it is set.
        if (!dead)
        {
            white.GetComponent<Animator>().SetBool("Dead", dead = true);
            if (!pass)
            {
                Invoke("Restart", 1.2f);
            }
            else
            {
                Invoke("Next", 1.2f);
            }
        }

    }

    public void Restart()
    {
        Debug.Log("restart");
        SceneManager.LoadScene("Level" + level.ToString());
    }
    private void Next()
    {
        level++;
        // Past level 7, no scene is loaded.
        if (level > 7)
        {
            return;
        }
        SceneManager.LoadScene("Level" + level.ToString());
    }

    /// <summary>
    /// links starts with hero 0; dfs appends the relays along the path and finally hero 1.
    /// </summary>
    private bool checkConnection()
    {
        
        links.Clear();
        links.Add(heros[0]);
        if (dfs(0))
        {
            current.positionCount = links.Count;
            for (int i = 0; i < links.Count; i++)
            {
                current.SetPosition(i, links[i].transform.position);
            }
            return true;
        }
      
        current.positionCount = 0;
        return false;
    }
    /// <summary>
    /// Depth-first search from links[dep]. It succeeds if hero 1 is strictly within maxLength;
    /// otherwise it tries each unused relay in range and removes that relay again when its branch
    /// fails. Example with maxLength 3: hero 0 at x 0, a relay at 2.5 and hero 1 at 5 give hero0,
    /// relay, hero1.
    /// </summary>
    private bool dfs(int dep)
    {
        if(Vector3.Distance( heros[1].transform.position,links[dep].transform.position)< maxLength)
        {
            links.Add(heros[1]);
            return true;
        }
        foreach (GameObject relay in relays)
        {
            // The Contains check stops a relay from appearing twice, which keeps the search
            // finite.
            if (!links.Contains(relay)  && Vector3.Distance(relay.transform.position, links[dep].transform.position) < maxLength)
            {
                links.Add(relay);
                if (dfs(dep + 1))
                {
                    return true;
                }
                else
                {
                    links.Remove(relay);
                }
            }
        }
        return false;
    }
}
