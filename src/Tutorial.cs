/*
 * Makes a tutorial step that opens once, through its trigger or On(). Opening the step clears the
 * tutorial flags selected by its checkboxes, shows roll, and disables every Key2 from
 * Key2.GetEnable except mainKey. At least 1.4 seconds of unscaled time later, Update closes the
 * step once roll's Key2 reports GetKeyAll, re-enables those keys, and fires eventEnd. Because of
 * DefaultExecutionOrder(201), its Update runs after scripts with the default order.
 */
using UnityEngine;
using System.Collections.Generic;

using dns;
[DefaultExecutionOrder(201)]
public class Tutorial : MonoBehaviour
{
    /// <summary>
    /// The countdown starts only after On and uses unscaled time, so the step can close even while
    /// the game is paused.
    /// </summary>
    private float cnt = 1.4f;
    public Roll2 roll;
    public bool isEnemy;
    public bool isHungry;
    public bool isMenu;
    public bool isSuperCool;
    private bool oneTime;

    public Key2 mainKey;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (oneTime)
        {
            cnt -= Time.unscaledDeltaTime;
        }

        if (cnt < 0 && roll)
        {
            // Requires a Key2 component on the roll object itself.
            if (roll.GetComponent<Key2>().GetKeyAll())
            {
                roll.SetRoll(false);
                // A closed step stops updating, so it cannot close a later step that opens the roll.
                enabled = false;
                print("閉じた " + active.Count);
                eventEnd?.Invoke();
                // mainKey was never disabled, so every other key in the snapshot is enabled again.
                foreach (Key2 key in active)
                {
                    print(key.name);
                    if (mainKey == key)
                    {
                        continue;
                    }
                    key.enabled = true;
                }
                if (Info.main.IsMovie)
                {
                    Info.main.IsTutorial = false;
                }
                else
                {
                    Info.main.IsTutorial = false;
                }
            }
        }
    }

    /// <summary>
    /// The snapshot is static and shared by all steps; each step that opens a roll replaces it.
    /// </summary>
    static List<Key2> active = new List<Key2>();
    public void On()
    {
        // oneTime makes a repeated trigger or call do nothing.
        if (oneTime)
        {
            return;
        }

        oneTime = true;
        if (roll)
        {
            if (Info.main.IsMovie)
            {
                Info.main.IsTutorial = true;
            }
            else
            {
                Info.main.IsTutorial = true;
            }
            roll.SetRoll(true);
        }
        if (isEnemy)
        {
            Info.main.isTutorial3 = false;
        }
        if (isHungry)
        {
            Info.main.isTutorial2 = false;
            Info.main.pc.SetHungry();
        }
        if (isMenu)
        {
            Info.main.isTutorial1 = false;
        }
        if (isSuperCool)
        {
            Info.main.superCool.isOn = true;
        }
        eventStart?.Invoke();
        if (roll)
        {
            active = Key2.GetEnable();

            print("@@ " + active.Count);
            foreach (Key2 key in active)
            {
                print(key.name);
                if (mainKey == key)
                {
                    continue;
                }
                key.enabled = false;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag != "Player")
        {
            return;
        }
        On();

    }

    public UnityEngine.Events.UnityEvent eventStart;
    public UnityEngine.Events.UnityEvent eventEnd;
}
