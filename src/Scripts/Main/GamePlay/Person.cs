/*
 * Holds one person's stats, age and rarity and draws that person's portrait. init either rolls a
 * fresh first-generation person or breeds a child whose stats come from both parents, then loads
 * the face sprites. growUp advances age and moves the person through the age levels, removing them
 * past the last one. levelUp raises rarity and adds random stat bonuses for each rarity passed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Person : MonoBehaviour
{

    [SerializeField]
    Rarity rarity;
    /// <summary>
    /// The Range attributes only constrain inspector edits; init sets age and generation to 0, and
    /// bred stats can exceed 100.
    /// </summary>
    [SerializeField]
    [Range(1, 100)]
    float strength;
    [SerializeField]
    [Range(1, 100)]
    float charisma;
    [SerializeField]
    [Range(1, 100)]
    float intelligence;
    [SerializeField]
    [Range(1, 100)]
    int age;
    [SerializeField]
    [Range(1, 100)]
    int generation;
    [SerializeField]
    string m_name;
    [SerializeField]
    AgeLevel ageLevel;
    [SerializeField]
    Sex sex;

    public void init(Person mother = null, Person father = null, Sex spawnSex = Sex.none)
    {
        if (mother == null || father == null)
        {
            rarity = GetRandomRarity();
            // The int overload of Random.Range excludes its maximum, so each starting stat is a
            // whole number from 1 to 9.
            strength = UnityEngine.Random.Range(1, 10);
            charisma = UnityEngine.Random.Range(1, 10);
            intelligence = UnityEngine.Random.Range(1, 10);

			if (spawnSex != Sex.none) {
				sex = spawnSex;
			}
			else{
				sex = GetRandomSex ();
			}
            generation = 0;
            age = 0;
            ageLevel = AgeLevel.small;
            // Clears the GameObject's name; the name that is displayed is m_name.
            name = string.Empty;
            m_name = AssetManager.Instance.getRandomName();

        }
        else
        {
            Person f, m;
            if (father.sex == Sex.female)
            {
                f = father;
                m = mother;
            }
            else
            {
                f = mother;
                m = father;
            }
            Debug.Log(m.sex);
            Debug.Log(f.sex);
            // Generation is one more than the higher parent's; for example, parents of generation
            // 2 and 3 give 4.
            generation = mother.Generation > father.Generation ? mother.Generation : father.Generation;
            generation++;
			// A bred child's sex is always random, because spawnSex is used only for parentless
			// spawns.
			sex = GetRandomSex ();
			age = 0;
            ageLevel = AgeLevel.small;

            m_name = AssetManager.Instance.getRandomName();
            switch (sex)
            {
                case Sex.female:
                    // Each bred stat is scaled by 1 plus the parents' average charisma over 100.
                    // With father strength 8 and parent charisma 6 and 4, the factor is 1.05, so a
                    // daughter gets 8 × 1.1 × 1.05 = 9.24 strength and a son 8 × 1.5 × 1.05 =
                    // 12.6. Charisma comes from the mother's strength, and the f and m locals are
                    // only logged.
                    strength = father.strength * 1.1f * (1f + (father.charisma * 0.5f + mother.charisma * 0.5f) / 100f);
                    charisma = mother.strength * 1.5f * (1f + (father.charisma * 0.5f + mother.charisma * 0.5f) / 100f);
                    intelligence = (father.intelligence * 0.5f + mother.intelligence * 0.7f) * (1f + (father.charisma * 0.5f + mother.charisma * 0.5f) / 100f);

                    break;

                case Sex.male:
                    strength = father.strength * 1.5f * (1f + (father.charisma * 0.5f + mother.charisma * 0.5f) / 100f);
                    charisma = mother.strength * 1.1f * (1f + (father.charisma * 0.5f + mother.charisma * 0.5f) / 100f);
                    intelligence = (father.intelligence * 0.7f + mother.intelligence * 0.5f) * (1f + (father.charisma * 0.5f + mother.charisma * 0.5f) / 100f);

                    break;
            }
            rarity = GetRandomRarity();
        }
		loadSprite ();


    }
    void loadSprite()
    {
		// Expects the portrait at child 0's child 0, holding Image children named face, lip, nose,
		// eye, feature, age and hair.
		transform.GetChild (0).GetChild (0).Find ("face").GetComponent<Image> ().sprite = AssetManager.Instance.getFaceSprite (this);		//load face
		transform.GetChild (0).GetChild (0).Find ("lip").GetComponent<Image> ().sprite = AssetManager.Instance.getLipSprite (this);		//load lip
		transform.GetChild (0).GetChild (0).Find ("nose").GetComponent<Image> ().sprite = AssetManager.Instance.getNoseSprite (this);		//load nose
		transform.GetChild (0).GetChild (0).Find ("eye").GetComponent<Image> ().sprite = AssetManager.Instance.getEyeSprite (this);		//load eye
		transform.GetChild (0).GetChild (0).Find ("feature").GetComponent<Image> ().sprite = AssetManager.Instance.getFeatureSprite (this);		//load feature
		transform.GetChild (0).GetChild (0).Find ("age").GetComponent<Image> ().sprite = AssetManager.Instance.getAgeSprite (this);		//load age
		transform.GetChild (0).GetChild (0).Find ("hair").GetComponent<Image> ().sprite = AssetManager.Instance.getHairSprite (this);		//load hair


		transform.GetComponent<Image> ().color = getRarityColor ();
    }
    void Update()
    {
		// Repaints the rarity colour every frame.
		transform.GetComponent<Image> ().color = getRarityColor ();
    }




	//Getter
	#region
	public AgeLevel AgeLevel
	{
		get{
			return ageLevel;
		}
	}
	public float Strength{
		get{ 
			return strength;
		}
	}
	public float Charisma{
		get{ 
			return charisma;
		}
	}
	public float Intelligence{
		get{ 
			return intelligence;
		}
	}
	public int Age
    {
		get{ 
			return age;
		}
	}
	public Sex Sex{
		get{ 
			return sex;
		}
	}
	public int Generation{
		get{ 
			return generation;
		}
	}
	public string Name{
		get{ 
			return m_name;
		}
	}

	#endregion

    public void growUp(){
        age++;
        checkIfReachedAgeLevel();
    }
	public void claimRarityBonus(Rarity rarity){
		//addin status randomly
		switch(rarity){
		case Rarity.common:
			// Bonus ranges grow with rarity, from 0–0.5 per stat for common up to 1–2 for
			// legendary.
			strength += UnityEngine.Random.Range (0f, 0.5f); 
			charisma += UnityEngine.Random.Range (0f, 0.5f); 
			intelligence += UnityEngine.Random.Range (0f, 0.5f); 
			break;
		case Rarity.rare:
			strength += UnityEngine.Random.Range (0f, 1f); 
			charisma += UnityEngine.Random.Range (0f, 1f); 
			intelligence += UnityEngine.Random.Range (0f, 1f); 
			break;
		case Rarity.epic:
			strength += UnityEngine.Random.Range (1f, 1.5f); 
			charisma += UnityEngine.Random.Range (1f, 1.5f); 
			intelligence += UnityEngine.Random.Range (1f, 1.5f); 
			break;
		case Rarity.legendary:
			strength += UnityEngine.Random.Range (1f, 2f); 
			charisma += UnityEngine.Random.Range (1f, 2f); 
			intelligence += UnityEngine.Random.Range (1f, 2f); 
			break;
		}

	}

	public void levelUp(int amount){
		// An amount of 1 moves up one tier, and any other amount moves up two, capped at
		// legendary. Each tier passed grants its bonus, epic always goes to legendary, and
		// legendary is unchanged.
		switch(rarity){
		case Rarity.common:
			if (amount==1) {
				rarity = Rarity.rare;
				claimRarityBonus (Rarity.rare);
			} else {
				rarity = Rarity.epic;
				claimRarityBonus (Rarity.rare);

				claimRarityBonus (Rarity.epic);
			}
			break;
		case Rarity.rare:
			if (amount==1) {
				rarity = Rarity.epic;
				claimRarityBonus (Rarity.epic);

			} else {
				rarity = Rarity.legendary;
				claimRarityBonus (Rarity.epic);

				claimRarityBonus (Rarity.legendary);
			}			break;
		case Rarity.epic:
			rarity = Rarity.legendary;
			claimRarityBonus (Rarity.legendary);
			break;
		case Rarity.legendary:
			break;
		}
		transform.GetComponent<Image> ().color = getRarityColor ();
	}

    public int getConsumeAmount(){
		// The cost is a base for the age level plus the stats truncated to whole numbers. A young
		// person with stats 12.6, 3.2 and 5.9 costs 20 + 12 + 3 + 5 = 40.
		switch(this.AgeLevel){
		case AgeLevel.small:
			return 5+(int)strength+(int)intelligence+(int)charisma;
		case AgeLevel.young:
			return 20+(int)strength+(int)intelligence+(int)charisma;

		case AgeLevel.middle:
			return 35+(int)strength+(int)intelligence+(int)charisma;

		case AgeLevel.old:
			return 20+(int)strength+(int)intelligence+(int)charisma;

		default:
			return age;
			
		}
	}
	public Color getRarityColor(){
		
		switch (this.rarity) {
		case Rarity.common:
			return Constants.common;
		case Rarity.rare:
			return Constants.rare;
		case Rarity.epic:
			return Constants.epic;
		case Rarity.legendary:
			return Constants.legend;
		default:
			return Color.red;

		}


	}
	public Sex GetRandomSex(){
		// Returns 0 or 1 with equal chance, so female and male each come up 50% of the time.
		return UnityEngine.Random.Range(0,2)==1?Sex.female:Sex.male;
	}
	public Rarity GetRandomRarity(){
		float x = UnityEngine.Random.Range (0f, 1f);



		// Cumulative cutoffs give legendary 5%, epic 15%, rare 30% and common the remaining 50%.
		if (x< 0.05) {
			return Rarity.legendary;
		} else if(x<0.2f){
			return Rarity.epic;
		}else if(x<0.5f){
			return Rarity.rare;
		}
		else {
			return Rarity.common;
		}



	}

   
    void checkIfReachedAgeLevel()
    {
        // AgeLevelData values are exclusive upper ages, and the first bound above age picks the
        // level. An age at or past the old bound removes the person, and the level changes, with
        // its message, only when it differs.
        if (age < Constants.AgeLevelData[AgeLevel.small])
        {
            if (ageLevel != AgeLevel.small)
            {
                updateAgeLevel(AgeLevel.small);
            }
		}
		else if(age < Constants.AgeLevelData[AgeLevel.young])
        {
            if (ageLevel != AgeLevel.young)
            {
                updateAgeLevel(AgeLevel.young);
            }
        }
        else if (age < Constants.AgeLevelData[AgeLevel.middle])
        {
            if (ageLevel != AgeLevel.middle)
            {
                updateAgeLevel(AgeLevel.middle);
            }
        }
        else if (age < Constants.AgeLevelData[AgeLevel.old])
        {
            if (ageLevel != AgeLevel.old)
            {
                updateAgeLevel(AgeLevel.old);
            }
        }
        else
        {
            GameController.Instance.MessageBox.addMsg(this.Name + " <color=red>died</color> because of too odd");
            GameController.Instance.removePerson(this);
        }
    }

    void updateAgeLevel(AgeLevel level)
    {
        // Assigned before getAgeSprite(this), so the lookup is handed the person already at the
        // new level.
        ageLevel = level;
        transform.GetChild(0).GetChild(0).Find("age").GetComponent<Image>().sprite = AssetManager.Instance.getAgeSprite(this);
        GameController.Instance.MessageBox.addMsg(this.Name + "<color=lime> growed up </color>");
    }

}
