/*
 * Runs one game session: it keeps the population, food, year and generation counters, updates the
 * UI text and panels, and decides win and loss. It is a persistent singleton created by init.
 * Loading the game scene calls startGame, which finds the scene's UI, resets the counters, spawns
 * a first male and female, picks a random goal, then loops in Run, where each in-game year charges
 * food and ages people. Buttons reach it through processBottomButton and processPeopleButton.
 * spawn, removePerson, gainStorage and unlockSlot change the state that updatePopulation and Run
 * display.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;


public class GameController : MonoBehaviour
{

    public static GameController Instance;

    /// <summary>
    /// Number of unlocked inventory slots, which is also the population cap checked by
    /// checkIfCanSpawn.
    /// </summary>
    private int currentSlots;

    [SerializeField]
    private int realTime;

    /// <summary>
    /// Kept in step with peopleList by spawn and removePerson; updatePopulation and checkIfCanSpawn
    /// read this counter, not the list.
    /// </summary>
    [SerializeField]
    private int currentPeopleCount;

    [SerializeField]
    private int storage;

    /// <summary>
    /// Food used in the most recent year, recomputed by Run.
    /// </summary>
    private int consume;

    /// <summary>
    /// Highest Generation of anyone spawned this game; it never drops when people die.
    /// </summary>
    [SerializeField]
    private int generation;

    private Text realTime_txt;
    private Text population_txt;
    private Text generation_txt;
    private Text storage_txt;
    private Text consume_txt;
    private Text goal_txt;
    private Text gain_txt;

    private GameGoal goal;

    [SerializeField] List<Person> peopleList = new List<Person>();

    private MessageBox messageBox;

    private ResearchPanel researchPanel;
    private HuntPanel huntPanel;
    private PausePanel pausePanel;
    private PopupPanel popupPanel;
    private TrainPanel trainPanel;
    private InventorySystem inventory;
    private PersonDataPanel personDataPanel;
    private MakeLovePanel makeLovePanel;

    /// <summary>
    /// Multiplies every amount passed to gainStorage; reset to 1 at game start.
    /// </summary>
    private int gainMultiplier = 1;

    public int RealTime
    {
        get
        {
            return realTime;
        }
    }

    public int Population
    {
        get
        {
            return currentPeopleCount;
        }
    }

    public int MeatStorage
    {
        get
        {
            return storage;
        }

        set
        {
            storage = value;
        }
    }

    public int MeatConsumption
    {
        get
        {
            return consume;
        }
    }

    public int Generation
    {
        get
        {
            return generation;
        }
    }

    public InventorySystem Inventory
    {
        get
        {
            return inventory;
        }
    }

    public PersonDataPanel PersonDataPanel
    {
        get
        {
            return personDataPanel;
        }
    }

    public MakeLovePanel MakeLovePanel
    {
        get
        {
            return makeLovePanel;
        }
    }

    public ResearchPanel ResearchPanel
    {
        get
        {
            return researchPanel;
        }
    }

    public HuntPanel HuntPanel
    {
        get
        {
            return huntPanel;
        }
    }

    public TrainPanel TrainPanel
    {
        get
        {
            return trainPanel;
        }
    }

    public int GainMultiplier
    {
        get
        {
            return gainMultiplier;
        }

        set
        {
            gainMultiplier = value;
        }
    }

    public MessageBox MessageBox
    {
        get
        {
            return messageBox;
        }
    }

    public List<Person> PeopleList
    {
        get
        {
            return peopleList;
        }
    }


    /// <summary>
    /// Unity calls this after a scene loads; only the game scene starts a session, and since this
    /// object survives loads, each return to that scene starts a new one.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        if (level == (int)Scenes.GameScene)
        {
            StartCoroutine(startGame());
        }
    }

    /// <summary>
    /// Creates the instance only when none exists; later calls just wait one frame.
    /// </summary>
    public static IEnumerator init()
    {
        if (Instance == null)
        {
            Debug.Log("Init GameController");
            GameObject gc = new GameObject();
            gc.name = "GameController";
            gc.AddComponent<GameController>();
            DontDestroyOnLoad(gc);
            Instance = gc.GetComponent<GameController>();
        }
        yield return null;
    }

    public IEnumerator startGame()
    {

        // Needs a Canvas-tagged object holding LoadPanel/progressImg; the bar fills by a quarter
        // per stage, and its panel is destroyed at the end.
        Image progressImg = GameObject.FindGameObjectWithTag("Canvas").transform.Find("LoadPanel").Find("progressImg").GetComponent<Image>();
        progressImg.transform.parent.gameObject.SetActive(true);

        int totalOperation = 4;

        // Each lookup runs only while the cached reference is null. A destroyed Unity object
        // compares equal to null, so after the scene reloads these references are found again in
        // the new scene.
        if (popupPanel == null)
        {
            popupPanel = GameObject.FindGameObjectWithTag("Canvas").transform.Find("PopupPanel").GetComponent<PopupPanel>();
        }

        if (pausePanel == null)
        {
            pausePanel = GameObject.FindGameObjectWithTag("Canvas").transform.Find("PausePanel").GetComponent<PausePanel>();
        }

        if (messageBox == null)
        {
            messageBox = GameObject.FindGameObjectWithTag("MessageBox").GetComponent<MessageBox>();
            messageBox.init();
        }

        progressImg.fillAmount += 1f / totalOperation;
        yield return new WaitForSeconds(.1f);

        GameObject go = GameObject.FindGameObjectWithTag("TopPanel");
        if (realTime_txt == null)
        {
            realTime_txt = go.transform.Find("RealTime").GetComponent<Text>();
        }
        if (population_txt == null)
        {
            population_txt = go.transform.Find("Population").GetComponent<Text>();
        }
        if (generation_txt == null)
        {
            generation_txt = go.transform.Find("Generation").GetComponent<Text>();
        }
        if (storage_txt == null)
        {
            storage_txt = go.transform.Find("MeatStorage").GetComponent<Text>();
        }
        if (consume_txt == null)
        {
            consume_txt = go.transform.Find("MearConsumption").GetComponent<Text>();
        }
        if (gain_txt == null)
        {
            gain_txt = go.transform.Find("MeatGain").GetComponent<Text>();
        }
        if (goal_txt == null)
        {
            goal_txt = GameObject.Find("Goal").GetComponentInChildren<Text>();
        }

        progressImg.fillAmount += 1f / totalOperation;
        yield return new WaitForSeconds(.1f);

        if (inventory == null)
        {
            inventory = GameObject.Find("LeftPanel").GetComponent<InventorySystem>();
        }

        go = GameObject.FindGameObjectWithTag("CenterRightPanel");
        if (personDataPanel == null)
        {
            personDataPanel = go.transform.Find("PersonDataPanel").GetComponent<PersonDataPanel>();
        }
        personDataPanel.gameObject.SetActive(true);

        if (makeLovePanel == null)
        {
            makeLovePanel = go.transform.Find("MakeLovePanel").GetComponent<MakeLovePanel>();
        }
        makeLovePanel.gameObject.SetActive(true);

        if (trainPanel == null)
        {
            trainPanel = go.transform.Find("TrainPanel").GetComponent<TrainPanel>();
        }
        trainPanel.gameObject.SetActive(true);

        if (researchPanel == null)
        {
            researchPanel = go.transform.Find("ResearchPanel").GetComponent<ResearchPanel>();
        }
        researchPanel.gameObject.SetActive(true);

        if (huntPanel == null)
        {
            huntPanel = go.transform.Find("HuntPanel").GetComponent<HuntPanel>();
        }
        huntPanel.gameObject.SetActive(true);

        progressImg.fillAmount += 1f / totalOperation;
        yield return new WaitForSeconds(.1f);

        // The marriage panel is the one shown first.
        personDataPanel.hide();

        makeLovePanel.show();
        trainPanel.hide();
        makeLovePanel.init();

        huntPanel.hide();
        researchPanel.hide();

        // Everything below resets the session state, because the same instance is reused from one
        // game to the next.
        currentSlots = Constants.START_SLOTS;
        inventory.init(Constants.START_SLOTS);

        realTime = 0;
        currentPeopleCount = 0;
        generation = 0;
        storage = 5000;
        consume = 0;
        annualGain = 0;
        gainMultiplier = 1;

        PeopleList.Clear();

        // Both parents are null; with the three starting slots, these two people leave one slot
        // free.
        spawn(null, null, Sex.male);
        spawn(null, null, Sex.female);

        progressImg.fillAmount += 1f / totalOperation;

        Destroy(progressImg.transform.parent.gameObject);

        yield return null;

        yield return new WaitForSeconds(.5f);
        // The goal is drawn uniformly from GameGoal's values.
        goal = CommonAPI.GetRandomEnum<GameGoal>();
        showStartGoalPopup();

        // Yielding on Run keeps startGame running for the whole session, so StopAllCoroutines in
        // QuitToHome ends both.
        yield return Run();
    }

    IEnumerator Run()
    {
        // Starting at 1 makes the first frame tick over to year 1, so realTime is never zero in
        // the gain division below.
        float timer = 1f;
        while (true)
        {
            // Time.deltaTime is scaled, so pause (time scale 0) stops the years; at GAME_SPEED .5,
            // a year passes every two seconds.
            timer += Time.deltaTime * Constants.GAME_SPEED;

            if (timer >= 1f)
            {
                // a year passed
                timer = 0f;
                realTime++;

                realTime_txt.text = "Year \n" + realTime;

                // update food cost
                consume = getMeatConsumeAmount();
                // Food is charged before people age, so this year's cost is based on everyone
                // alive at the start of the year.
                storage -= consume;

                for (int i = 0; i < PeopleList.Count; i++)
                {
                    PeopleList[i].growUp();
                }

                // While storage stays below zero, one random person dies each year rather than
                // everyone at once.
                if (storage < 0)
                {
                    Person p = PeopleList[UnityEngine.Random.Range(0, PeopleList.Count)];
                    showPopup(p.Name + " <color=red>died</color>" + " beacause of hunger");

                    removePerson(p);
                }
            }

            consume_txt.text = "Cost/Yr \n" + consume;

            // Average gain per year, the total from gainStorage divided by years passed; for
            // example, 600 over 3 years shows 200.
            gain_txt.text = "Gain/Yr \n" + ((int)annualGain / realTime);

            if (storage < 2000)
            {
                storage_txt.text = "Food \n<color=red>" + storage + "</color>";
            }
            else
            {
                storage_txt.text = "Food \n" + storage;
            }
            string colorStart;
            string colorEnd = "</color>";

            // Progress toward the goal as a fraction; for example, 12 people against a Population
            // goal of 30 gives .4, shown in orange.
            float ratio = float.Parse(getGoalVariable()) / Constants.GoalData[goal];

            if (ratio < .3f)
            {
                colorStart = "<color=red>";
            }
            else if (ratio < .7f)
            {
                colorStart = "<color=orange>";
            }
            else
            {
                colorStart = "<color=lime>";
            }

            goal_txt.text = "Goal \n " + colorStart + getGoalVariable() + colorEnd + "/" + Constants.GoalData[goal] + " " + goal;

            // Reaching or passing the target counts as a win.
            if (ratio >= 1)
            {
                showGameWonPopup();
            }

            yield return null;
        }
    }

    /// <summary>
    /// Returns the value tracked for the current goal as text, which Run parses back into a number.
    /// </summary>
    private string getGoalVariable()
    {
        switch (goal)
        {
            case GameGoal.Generation:
                return generation.ToString();
            case GameGoal.Food:
                return MeatStorage.ToString();
            case GameGoal.Population:
                return peopleList.Count.ToString();
            case GameGoal.Year:
                return realTime.ToString();
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Shows the data panel for the clicked person and hides the other four center panels.
    /// </summary>
    public void processPeopleButton(Person ppl)
    {
        personDataPanel.show();
        makeLovePanel.hide();
        trainPanel.hide();
        huntPanel.hide();
        researchPanel.hide();
        personDataPanel.init(ppl);
    }

    /// <summary>
    /// Matches on the clicked button's GameObject name; an unknown name only plays the click sound.
    /// </summary>
    public void processBottomButton(string name)
    {
        SoundManager.playButton2Sound();
        switch (name)
        {
            case "Marriage":
                personDataPanel.hide();
                makeLovePanel.show();
                trainPanel.hide();
                huntPanel.hide();
                researchPanel.hide();
                makeLovePanel.init();
                break;
            case "Train":
                personDataPanel.hide();
                makeLovePanel.hide();
                trainPanel.show();
                huntPanel.hide();
                researchPanel.hide();
                trainPanel.init();
                break;
            case "HomeBtn":
                pausePanel.init();
                break;
            case "Research":
                personDataPanel.hide();
                makeLovePanel.hide();
                trainPanel.hide();
                huntPanel.hide();
                researchPanel.show();
                researchPanel.init();
                break;
            case "Hunt":
                personDataPanel.hide();
                makeLovePanel.hide();
                trainPanel.hide();
                huntPanel.show();
                researchPanel.hide();
                huntPanel.init();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Stopping the coroutines first ends the endless Run loop before the menu scene loads.
    /// </summary>
    public void QuitToHome()
    {
        StopAllCoroutines();
        Application.LoadLevel((int)Scenes.MenuScene);
    }

    /// <summary>
    /// Charges food, adds a slot and tells the inventory whether this was the last slot.
    /// </summary>
    public void unlockSlot(long cost)
    {
        storage -= (int)cost;
        currentSlots++;

        if (currentSlots == Constants.POPULATION_MAX)
        {
            inventory.unlockSlot(true);
        }
        else
        {
            inventory.unlockSlot(false);
        }

        updatePopulation();
    }

    /// <summary>
    /// Keeps the counter and the list in step, then destroys the person's object; when nobody is
    /// left, the game over popup follows one second later in scaled time.
    /// </summary>
    public void removePerson(Person ppl)
    {
        currentPeopleCount--;
        PeopleList.RemoveAt(PeopleList.IndexOf(ppl));

        updatePopulation();

        Destroy(ppl.gameObject);

        if (PeopleList.Count == 0)
        {
            Invoke("gameOver", 1);
        }
    }

    private void gameOver()
    {
        showPopup("Game Over \n \n Your people starved to death", "Home", QuitToHome);
    }

    /// <summary>
    /// When every slot is filled, this only shows a popup. Otherwise the new person is set up from
    /// the parents and sex, added to the list and the inventory, and may raise the generation
    /// record.
    /// </summary>
    public void spawn(Person mother = null, Person father = null, Sex spawnSex = Sex.none, Transform spawnTransform = null)
    {
        if (checkIfCanSpawn())
        {
            GameObject someone = Instantiate(AssetManager.Instance.getPersonPrefab());
            Person ppl = someone.GetComponent<Person>();
            ppl.init(mother, father, spawnSex);
            PeopleList.Add(ppl);

            inventory.PushPerson(someone, spawnTransform);

            currentPeopleCount++;

            generation = generation > ppl.Generation ? generation : ppl.Generation;

            generation_txt.text = "Gen. \n" + generation;

            updatePopulation();
        }
        else
        {
            showPopup("Reached Maximum Population!");
        }
    }

    /// <summary>
    /// Adds the multiplied amount both to storage and to the running total behind the average shown
    /// in Run; for example, 50 with a multiplier of 2 adds 100 to each.
    /// </summary>
    public void gainStorage(int amount)
    {
        // Calculate real gain
        storage += amount * GainMultiplier;
        annualGain += amount * GainMultiplier;
    }

    public void getResearchResult(Person ppl, StudyType type)
    {
        RewardManager.Instance.RandomResearchReward(type);
    }

    /// <summary>
    /// The chance of a reward rises with strength: about half below 10, about 70% below 30, and
    /// about 90% otherwise.
    /// </summary>
    public void getHuntReward(Person ppl)
    {
        if (ppl.Strength < 10f)
        {
            if (UnityEngine.Random.Range(0f, 1f) > .5f)
            {
                RewardManager.Instance.RandomHuntReward(ppl);
            }
        }
        else if (ppl.Strength < 30f)
        {
            if (UnityEngine.Random.Range(0f, 1f) > .3f)
            {
                RewardManager.Instance.RandomHuntReward(ppl);
            }
        }
        else
        {
            if (UnityEngine.Random.Range(0f, 1f) > .1f)
            {
                RewardManager.Instance.RandomHuntReward(ppl);
            }
        }
    }

    public void showGameWonPopup()
    {
        // Converts years to real minutes, since each year takes 1/GAME_SPEED seconds; for example,
        // 299 years at .5 is 598 seconds, shown as 10 mins.
        string content = "Congratualtion, You have reached your goal ! \n\n" + "Time Spent: " + CommonAPI.Round((realTime / Constants.GAME_SPEED / 60), 1) + " mins";
        showPopup(content, "Home", QuitToHome);
    }

    public void showStartGoalPopup()
    {
        switch (goal)
        {
            case GameGoal.Generation:
                showPopup("<color=red>Goal</color> \n\n reach <color=cyan>" + Constants.GoalData[goal] + "</color> generations !", "Got it");
                break;
            case GameGoal.Food:
                showPopup("<color=red>Goal</color> \n\n store <color=cyan>" + Constants.GoalData[goal] + "</color> food !", "Got it");
                break;
            case GameGoal.Population:
                showPopup("<color=red>Goal</color> \n\n reach <color=cyan>" + Constants.GoalData[goal] + "</color> population !", "Got it");
                break;
            case GameGoal.Year:
                showPopup("<color=red>Goal</color> \n\n survive to Year <color=cyan>" + Constants.GoalData[goal] + "</color> !", "Got it");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Every popup goes through the PopupPanel found in startGame, so this needs that lookup to
    /// have run first.
    /// </summary>
    public void showPopup(string content, string closeBtn = "", Action callback = null)
    {
        popupPanel.init(closeBtn, content, callback);
    }

    /// <summary>
    /// Full slots are checked first and shown in orange, so 2/2 is orange; otherwise two or fewer
    /// people show the count in red.
    /// </summary>
    private void updatePopulation()
    {
        if (currentPeopleCount == currentSlots)
        {
            population_txt.text = "People \n<color=orange>" + currentPeopleCount + "/" + currentSlots + "</color>";
        }
        else if (currentPeopleCount <= 2)
        {
            population_txt.text = "People \n<color=red>" + currentPeopleCount + "</color>/" + currentSlots;
        }
        else
        {
            population_txt.text = "People \n" + currentPeopleCount + "/" + currentSlots;
        }
    }

    public bool checkIfCanSpawn()
    {
        return currentPeopleCount < currentSlots;
    }

    /// <summary>
    /// The price doubles with each slot: 2 to the power of the current slot count, for example 8
    /// food with 3 slots.
    /// </summary>
    public long getUnlockPrice()
    {
        return (int)Mathf.Pow(2, currentSlots);
    }

    /// <summary>
    /// Sums each person's yearly food cost.
    /// </summary>
    private int getMeatConsumeAmount()
    {
        int consumeRate = 0;

        foreach (var item in PeopleList)
        {
            consumeRate += item.getConsumeAmount();
        }

        return consumeRate;
    }

    /// <summary>
    /// Shows or hides a panel through its x scale instead of deactivating it, so the object and its
    /// scripts stay active while hidden.
    /// </summary>
    public static void enablePanel(GameObject obj)
    {
        obj.transform.localScale = new Vector3(1, 1, 1);
    }

    public static void disablePanel(GameObject obj)
    {
        obj.transform.localScale = new Vector3(0, 1, 1);
    }


    /// <summary>
    /// Food gained through gainStorage this game, reset at start; Run divides it by realTime.
    /// </summary>
    private long annualGain;

}
