/*
 * Runs the scripted wave sequence: Start builds the wave table and starts the first wave, and
 * CreateWave plays each section of the current wave in turn as coroutines. Each section turns this
 * object to choose spawn sectors relative to the player's heading and instantiates enemies only
 * where no other enemy stands close. StartWave and StopWave alternate through Invoke. StopWave
 * checks again every 6 seconds while enemies live or sections remain; once none are left it shows
 * the cleared text, switches to the second camera, locks the player's controls, gives a Molotov and
 * schedules the next wave. Pressing Space during the pause starts the next wave early.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemySpawnPoint : MonoBehaviour {
	/// <summary>
	/// List of waves, each an ArrayList of nine-float sections laid out as in the wave table notes
	/// below.
	/// </summary>
	public ArrayList waveTable;
	
    public float spawnSpeed = 1.0f;
	public GameObject enemy; //The generic enemy object to spawn
	public GameObject[] enemyTypes; //array of different prefabs
	/// <summary>
	/// Overwritten from section entries 5–8 on each spawn, so it needs at least four slots, and
	/// enemyTypes needs a prefab for every index it can select.
	/// </summary>
	public float[] enemyTypeDistribution; //array of floats determining wave distribution based on enemyType
	
	//Enable or disable spawning
	public bool spawningEnabled = true;
	
	//Radius in which the enemies will not spawn
	public float privacyRadius = 2.0f;
	
	//Radius of the sphere center in which the enemies will spawn
    public float radius = 1.0f;
	
	//-Used when determining, where the enemy spawns
    public float spawnPointWidth = 20.0f; //Width of the area from where the enemies spawn
	/// <summary>
	/// Yaw chosen by ChangeSpawnPoint; SpawnNewEnemy picks angles within spawnPointWidth above it.
	/// </summary>
	float currentSpawnSector;
	/// <summary>
	/// The player's yaw at wave start, which all section angles are measured from.
	/// </summary>
	float waveStartDirection;
	
    public Transform spawner;
	
	public float waveInterval = 15.0f;
	public float waveDuration = 3.0f;
	
	//Count of the alive enemies
	public int aliveEnemies = 0;
	/// <summary>
	/// True while CreateWave still has sections to play, so StopWave waits for them too.
	/// </summary>
	bool waveRunning = false;
	/// <summary>
	/// Counts cleared waves and also indexes the next wave in waveTable.
	/// </summary>
	public int waveCount = 0;
	
	GameObject mainCamera;
	GameObject secondCamera;
	GameObject waveInfoText;
	GameObject player;
	
	public virtual void Start () {
		mainCamera = GameObject.Find("Main Camera");
		secondCamera = GameObject.Find("Camera2");
		waveInfoText = GameObject.Find("WaveCompleted");
		player = GameObject.Find("PlayerPivot");
		
		//Configure waves from wave table
		ConfigureWaves();
		//Start first wave
		StartWave();
	}
	
	public virtual void Update () {
		//Start next wave immediately
		if(Input.GetKeyUp(KeyCode.Space) && secondCamera.active && ((Player)player.GetComponent(typeof(Player))).isAlive) {
			this.CancelInvoke();
			StartWave();
		}
	}
	
	public virtual void FixedUpdate() {
		//alive enemy count
		aliveEnemies = GameObject.FindGameObjectsWithTag("Enemy").Length;
	}
	/*	Wave Table
	Wave sections are stored in wave table as float arrays:
	
	[0]Number of spawners
	[1]Starting angle of the wave (*)
	[2]Sector width of the wave (*)
	[3]Number of enemies per spawner
	[4]Spawn delay
	[5]Probability of weak enemy (**)
	[6]Probability of normal enemy (**)
	[7]Probability of strong enemy (**)
	[8]Probability of big boss enemy (**)
	
	(*) If the sector width is greater than spawner width, a sector width
	of the size (sector width - spawner width) is the area from where 
	the starting angle is randomized.
	
	(**) Probabilities determine enemyType spawned for each unit.
	*/
	public virtual void ConfigureWaves() {	
		//Define different wave types
		
		//Forward simple
		float[] wave =				 {1, 0, 30, 10, 0.7f, 1, 0, 0, 0};
		
		//Forward dense
		float[] wave2 =				 {2, 0, 80, 15, 0.5f, 1, 0, 0, 0};
		
		//Forward sparse + weak
		float[] wave3_sparse =		 {1, 0, 30, 25, 0.6f, 0.7f, 0.3f, 0, 0};
		// Example: wave2 uses 2 spawn positions × 15 enemies = 30 weak enemies, half a second
		// apart, so it lasts at least 15 seconds.
		float[] wave4_denser =		 {5, 0, 120, 10, 0.5f, 0.8f, 0.2f, 0, 0};
		
		//Wide
		float[] wave5_wide =		 {5, 0, 360, 1, 2.5f, 0, 1, 0, 0};
		float[] wave5_mixed =		 {3, 0, 60, 25, 0.2f, 1, 0, 0, 0};
		float[] wave5_mixed_2 =		 {5, 0, 120, 15, 0.3f, 0.7f, 0, 0.3f, 0};
		
		//Mixed
		float[] wave6_mix =			 {4, 0, 70, 10, 0.5f, 0.7f, 0.2f, 0.1f, 0};
		
		//Sidelong
		float[] wave7 =				 {4, 0, 80, 10, 0.1f, 0, 1, 0, 0}; 
		
		//Big wave
		float[] wave8 =				 {10, 0, 360, 5, 0.1f, 1, 0, 0, 0};
		
		//Just 1 BOSS
		float[] wave9 =				 {1, 0, 30, 1, 0.1f, 0, 0, 0, 1};
		
		//From sides
		float[] wave10 =			 {4, 0, 120, 9, 0.1f, 0.5f, 0, 0.5f, 0};
		
		//Unstoppable tide
		float[] wave11 =			 {1, 0, 30, 27, 1.5f, 0, 1, 0, 0};
		
		//3 BOSSES NOW WTF BBQ
		float[] wave12 =			 {1, 0, 10, 15, 0.1f, 0, 0, 1, 0};
		
		//Elite sniper squad
		float[] wave13 =			 {1, 180, 30, 1, 1.0f, 0, 1, 0, 0};
		
		//Rearguard sniper attack
		float[] wave14 =			 {1, 0, 360, 4, 0.1f, 0, 0, 1, 0};
		//Second part of rearguard sniper attack
		float[] wave15 =			 {0, 0, 0, 0, 3.0f, 0, 0, 1, 0};	//just a delay
		// With 0 enemies per spawner, CreateWaveSection only waits entry [4] seconds, so these
		// sections are pauses and their other fields are ignored.
		float[] wave16 =			 {0, 0, 0, 0, 6.0f, 0, 0, 1, 0};	//quick approach, clearancing time
		
		//Pincer with snipers
		float[] wave17 =			 {0, 0, 0, 0, 8.0f, 0, 0, 1, 0};

		//Rambo elite
		float[] wave18 =			 {2, 180, 20, 15, 0.1f, 1, 0, 0, 0};
		float[] wave19 =			 {8, 45, 70, 4, 0.2f, 0.9f, 0, 0.1f, 0};
		
		//Rambo sniper commander
		float[] wave20 =			 {1, 10, 10, 4, 0.1f, 1, 0, 0, 0};
		float[] wave21 =			 {4, 0, 60, 10, 0.1f, 0, 1, 0, 0};
		
		//Ultimate
		float[] wave22 =			 {10, 0, 360, 5, 0.2f, 0.7f, 0.1f, 0.3f, 0};
		float[] wave23 =			 {10, 0, 360, 5, 0.2f, 0.5f, 0.1f, 0.4f, 0};
		float[] wave24 =			 {10, 0, 360, 5, 0.2f, 0.3f, 0.1f, 0.6f, 0};
		
		//Define wave order
		ArrayList waveSections;
		
		// The order of Add calls is the play order; waveCount indexes into it, and after the end
		// CreateWave repeats among the last three waves.
		waveTable = new ArrayList();
		
		//-TUTORIAL-
		waveSections = new ArrayList();
		waveSections.Add(wave);
		waveTable.Add(waveSections);
		//a
		waveSections = new ArrayList();
		waveSections.Add(wave2);
		waveTable.Add(waveSections);
		//a       
		waveSections = new ArrayList();
		waveSections.Add(wave3_sparse);
		waveTable.Add(waveSections);
		//a
		waveSections = new ArrayList();
		waveSections.Add(wave4_denser);
		waveTable.Add(waveSections);
		//a
		waveSections = new ArrayList();
		waveSections.Add(wave5_wide);
		waveTable.Add(waveSections);
		//a
		waveSections = new ArrayList();
		waveSections.Add(wave5_mixed);
		waveTable.Add(waveSections);
		//a
		waveSections = new ArrayList();
		waveSections.Add(wave5_mixed_2);
		waveTable.Add(waveSections);
		//a
		waveSections = new ArrayList();
		waveSections.Add(wave19);
		waveSections.Add(wave9);
		waveTable.Add(waveSections);	//BOSS 1
		//b
		waveSections = new ArrayList();
		waveSections.Add(wave);
		waveSections.Add(wave18);
		waveSections.Add(wave19);
		waveSections.Add(wave9);
		waveTable.Add(waveSections);	//BOSS 2
		//b
		waveSections = new ArrayList();
		waveSections.Add(wave7);		
		waveTable.Add(waveSections);
		//b
		waveSections = new ArrayList();
		// Sections run one after another, so 4 snipers arrive, then a 6-second pause, and so on.
		waveSections.Add(wave14);
		waveSections.Add(wave16);
		waveSections.Add(wave14);
		waveSections.Add(wave16);
		waveSections.Add(wave14);
		waveSections.Add(wave16);
		waveSections.Add(wave14);
		waveSections.Add(wave16);
		waveSections.Add(wave14);
		waveTable.Add(waveSections);	//QUICK SCOUTING SNIPERS
		//b
		waveSections = new ArrayList();
		waveSections.Add(wave8);			//BOSS 3?
		waveTable.Add(waveSections);
		//a
		waveSections = new ArrayList();
		waveSections.Add(wave12);			//BOSS 4
		waveSections.Add(wave13);
		waveTable.Add(waveSections);
		//a
		waveSections = new ArrayList();
		waveSections.Add(wave5_mixed);
		waveSections.Add(wave16);
		waveSections.Add(wave10);
		waveSections.Add(wave16);
		waveSections.Add(wave11);
		waveTable.Add(waveSections);
		//b
		waveSections = new ArrayList();
		waveSections.Add(wave20);
		waveSections.Add(wave15);
		waveSections.Add(wave9);
		waveSections.Add(wave17);
		waveSections.Add(wave21);		//Pincer-esque
		waveTable.Add(waveSections);
		//b
		waveSections = new ArrayList();
		waveSections.Add(wave14);
		waveSections.Add(wave16);
		waveSections.Add(wave5_wide);
		waveSections.Add(wave14);
		waveSections.Add(wave16);
		waveSections.Add(wave14);
		waveSections.Add(wave16);
		waveSections.Add(wave14);
		waveSections.Add(wave16);
		waveSections.Add(wave5_wide);
		waveSections.Add(wave14);
		waveTable.Add(waveSections);	//SNIPER/REARGUARD
		//b
		waveSections = new ArrayList();
		waveSections.Add(wave5_mixed);
		waveSections.Add(wave17);
		waveSections.Add(wave8);
		waveTable.Add(waveSections);
		//a
		waveSections = new ArrayList();
		waveSections.Add(wave14);
		waveSections.Add(wave16);
		waveSections.Add(wave14);
		waveSections.Add(wave16);
		waveSections.Add(wave14);
		waveSections.Add(wave17);
		waveSections.Add(wave8);
		waveTable.Add(waveSections);
		//_a
		waveSections = new ArrayList();
		waveSections.Add(wave8);
		waveSections.Add(wave17);
		waveSections.Add(wave5_wide);
		waveTable.Add(waveSections);
		//b
		waveSections = new ArrayList();
		waveSections.Add(wave8);
		waveSections.Add(wave17);
		waveSections.Add(wave14);
		waveSections.Add(wave14);
		waveSections.Add(wave14);
		waveSections.Add(wave17);
		waveSections.Add(wave5_wide);
		waveTable.Add(waveSections);
		//b
	}
	
	public virtual bool SpawnNewEnemy(float[] waveSection) {
		//Randomize spawn start angle sector
		float startAngle = Random.Range(currentSpawnSector, currentSpawnSector + spawnPointWidth);
		Vector3 v = transform.eulerAngles;
		transform.eulerAngles = new Vector3(v.x, startAngle, v.z);
		
		Vector2 r = Random.insideUnitCircle * radius;
		
		//Determine if some enemy is in privacy radius
		Vector3 pos = new Vector3();
			pos.x = r.x;
			pos.y = 0;
			pos.z = r.y;
		bool enemyNear = false;
		// Checks for any collider tagged Enemy within privacyRadius of the spot; if one is found
		// nothing spawns and false is returned, so the caller tries again after its delay.
		Collider[] cols = Physics.OverlapSphere(spawner.position + pos, privacyRadius);
        foreach( Collider col in cols ) {
            if( !col || col.gameObject.tag != "Enemy" ) {
                continue;
            }
            enemyNear = true;
			break;
        }
		
		//If no enemy is in privacy radius, then spawn next enemy
		if(!enemyNear) {
					
			// Counting at once lets StopWave, called right after the first spawn, see a live enemy
			// before the next physics recount.
			aliveEnemies++;
			GameObject spawnedEnemy = RandomizeEnemyType(waveSection);	//Get enemyType
			Instantiate( spawnedEnemy, spawner.position + pos, spawner.rotation );
		}
		return !enemyNear;
	}
	public virtual GameObject RandomizeEnemyType(float[] waveSection) {
		// Cumulative pick: with weights 0.7, 0.2, 0.1, 0 and a roll of 0.85, the sums 0.7 then 0.9
		// stop at index 1, the normal enemy.
		float randomValue = Random.Range(0f, 1f);
		int i = 0;
		float currentType = 0;
		
		enemyTypeDistribution[0] = waveSection[5];
		enemyTypeDistribution[1] = waveSection[6];
		enemyTypeDistribution[2] = waveSection[7];
		enemyTypeDistribution[3] = waveSection[8];
		
		for (i=0; i<enemyTypeDistribution.Length; i++) {			
			currentType += enemyTypeDistribution[i];		
			if(randomValue <= currentType)
				break;
		}
		return enemyTypes[i];
		
	}

	public virtual void ChangeSpawnPoint(float offset, float sectorWidth) {
		// Example: player yaw 90, offset 0, sector 80, width 20 gives defStart 100 and a start
		// from 100 to 170, and SpawnNewEnemy then adds up to 20 more.
		float defStart = waveStartDirection - offset + spawnPointWidth/2;
		float start = Random.Range(defStart, defStart + sectorWidth - spawnPointWidth/2);
		Vector3 v = transform.eulerAngles;
		transform.eulerAngles = new Vector3(v.x, start, v.z);
		// Read back from the transform, so the stored angle is Unity's normalized 0–360 yaw.
		currentSpawnSector = transform.eulerAngles.y;
	}

	public virtual IEnumerator CreateWave() {
		int i = 0;
		
		if(waveCount >= waveTable.Count) {
			// Integer Random.Range(1, 4) gives 1–3, so one of the last three waves is replayed.
			int j = Random.Range(1,4);
			i = waveTable.Count - j;
		}
		else
			i = waveCount;
		ArrayList wave = (ArrayList)waveTable[i];
		waveRunning = true;
		for(int j=0; j<wave.Count; j++) {
			// Waiting on each nested coroutine keeps the sections in sequence instead of
			// overlapping.
			yield return StartCoroutine(CreateWaveSection((float[])wave[j]));
		}
		waveRunning = false;
	}
	
	public virtual IEnumerator CreateWaveSection(float[] waveSection) {
		//If there are no enemies per spawner, treat this wave section as delay
		if(waveSection[3] == 0) {
			yield return new WaitForSeconds(waveSection[4]);
			yield break;
		}
		
		// Example: {1, 0, 30, 10, 0.7} spawns 10 enemies at one position over at least 7 seconds.
		float nofspawnlocs = waveSection[0];
		for(int i=0; i < nofspawnlocs; i++) {
			//Change spawner location
			ChangeSpawnPoint(waveSection[1], waveSection[2]);
			
			//Spawn enemies!
			float enemiesperspawnpoint = waveSection[3];
			// j rises only on a successful spawn, but the delay follows every attempt, so blocked
			// spots make the section longer.
			for(int j=0; j < enemiesperspawnpoint; ) {
				//if the enemy did not spawn, try again
				if(SpawnNewEnemy(waveSection))
					j++;

				//Wait between spawnings
				yield return new WaitForSeconds(waveSection[4]);
			}
		}
	}
	
	public virtual void StartWave() {
		((GUIText)waveInfoText.GetComponent(typeof(GUIText))).text = string.Empty;
		mainCamera.active = true;
		secondCamera.active = false;
		spawningEnabled = true;
		((Player)player.GetComponent(typeof(Player))).SetControlsEnabled(true);
		
		waveStartDirection = player.transform.eulerAngles.y;
		// StartCoroutine runs up to the first yield before returning, so when the first section
		// spawns at once the enemy is already counted when StopWave runs next.
		StartCoroutine(CreateWave());
		StopWave();
	}
	
	public virtual void StopWave() {
		Player p = (Player)player.GetComponent(typeof(Player));
		// When the player is dead the cycle stops, because nothing schedules another StopWave or
		// StartWave.
		if(p.isAlive == false) return;
		
		if(aliveEnemies > 0 || waveRunning) {
			spawningEnabled = false;
			// Enemies remain or sections are still to come, so check again in 6 seconds.
			Invoke("StopWave", 6);
		} else {
			waveCount++;
			mainCamera.active = false;
			secondCamera.active = true;
			p.SetControlsEnabled(false);
			((GUIText)waveInfoText.GetComponent(typeof(GUIText))).text = "Wave " + waveCount + " cleared!";
			spawningEnabled = false;
			Invoke("StartWave", waveInterval);
			p.AddMolotov();
		}
	}
	
	public virtual void DecreaseEnemyCount() {
		aliveEnemies--;
	}
	
}
