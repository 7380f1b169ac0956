/*
 * Keeps a persistent singleton that turns finished hunts and research into game effects: meat
 * gains, hunt slot unlocks, faster meat gain or shorter training. init must run before Instance or
 * RandomHuntReward is used, because it creates the object and fills the hunt reward list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class RewardManager : MonoBehaviour
{
    public static RewardManager Instance;
    List<System.Action<Person>> HuntReward = new List<System.Action<Person>>();
    List<System.Action<Person>> ResearchReward = new List<System.Action<Person>>();
    public System.Action<Person> RandomHuntReward
    {
        get
        {

            // Random.Range with integers excludes the upper bound, so with the two loaded rewards
            // index 0 and index 1 are equally likely.
            return HuntReward[Random.Range(0, HuntReward.Count)];
        }

    }
    public static IEnumerator init()
    {
        if (Instance == null)
        {
            Debug.Log("Init RewardManager");
            var mgr = new GameObject();
            mgr.name = "RewardManager";
            mgr.AddComponent<RewardManager>();
            // DontDestroyOnLoad keeps the manager and its reward list alive across scene loads,
            // and the Instance check above stops a second copy from being made.
            DontDestroyOnLoad(mgr);
            Instance = mgr.GetComponent<RewardManager>();
            Instance.loadAction();
        }
        yield return null;
    }
    void loadAction()
    {
        HuntReward.Add(getLittleMeat);
        HuntReward.Add(getHugeMeat);
    }


    public void RandomResearchReward(StudyType type)
    {
        if (type == StudyType.edu)
        {
            increaseEducationSpeed();
        }
        if (type == StudyType.hunt)
        {

            // A hunt study picks one of two outcomes, each with about equal chance.
            if (Random.Range(0f, 1f) > 0.5f)
            {
                unlockHuntSlot();
            }
            else
            {

                increaseGainSpeed();
            }

        }
        if (type == StudyType.sex)
        {

            increaseSexExperience();
        }

        SoundManager.playProgressSound();
    }
    public void getLittleMeat(Person ppl)
    {
        float gain = 200;


        // Each point of Strength adds 2 percent: Strength 50 gives 200 × 2 = 400, and the int cast
        // drops any fraction.
        gain = gain * ((ppl.Strength * 2f / 100f) + 1);


        GameController.Instance.gainStorage((int)gain);
    }
    public void getHugeMeat(Person ppl)
    {
        float gain = 1000;
        // Uses the same scaling as getLittleMeat on a base of 1000: Strength 25 gives 1000 × 1.5 =
        // 1500.
        gain = gain * ((ppl.Strength * 2f / 100f) + 1);

        GameController.Instance.gainStorage((int)gain);
        GameController.Instance.MessageBox.addMsg(ppl.Name + " just found <color=cyan>a huge amount of  meat</color> !");
    }

    public void unlockHuntSlot()
    {
        GameController.Instance.MessageBox.addMsg("your unlocked a new <color=cyan>Hunt Slot</color> !");
        GameController.Instance.showPopup("Research Completed \n \n Your unlocked a new Hunt Slot !", "");
        GameController.Instance.HuntPanel.unlockSlot();
    }

    public void increaseGainSpeed()
    {
        GameController.Instance.MessageBox.addMsg("your people now earn meat <color=cyan> 2 times faster </color> !");
        GameController.Instance.showPopup("Research Completed \n \n Your now earn meat 2 times faster !", "");

        // Compounds with each result: 1, then 2, then 4.
        GameController.Instance.GainMultiplier *= 2;
    }

    public void increaseSexExperience()
    {
        GameController.Instance.MessageBox.addMsg("your people enjoy <color=magenta>sex</color> musch better ! ");
        GameController.Instance.showPopup("Research Completed \n \n Your people enjoy sex much better!", "");
    }
    public void increaseEducationSpeed()
    {
        GameController.Instance.MessageBox.addMsg("your people learns things faster!");
        GameController.Instance.showPopup("Research Completed \n \n Your people learns things faster!", "");

        // Each result cuts both durations by 20 percent: good goes 8 → 6.4 → 5.12 and normal goes
        // 5 → 4. A training already running picks up the new value on its next frame, because its
        // loop reads these fields.
        GameController.Instance.TrainPanel.goodTrainDuration *= 0.8f;
        GameController.Instance.TrainPanel.normalTrainDuration *= 0.8f;
    }
}
