/*
 * Runs an endless-runner scene. It keeps a score that rises faster the longer a run lasts, and it
 * places terrain, obstacles, creatures, coins and biome pieces ahead of this object's z position.
 * A skin shop stores the balance, the record, the equipped skin and each bought skin in
 * PlayerPrefs. The menu buttons call score_active to begin a run, which starts self-repeating
 * timers for the biome, the coin lane and the bonus roll. Several spawn methods share lane fields
 * such as horse_pos and enemy_pos, so one spawn can steer the lane of a later one. The shop calls
 * skin_change, sold and select_button_enabled in that order.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class Spawner : MonoBehaviour {

    public float width;
    public GameObject GrassPref;
    /// <summary>
    /// Overwritten with this object's z position, truncated to an int, each time SpawnDanger or
    /// SpawnDangerHill runs.
    /// </summary>
    public int mnog = 15;
    /// <summary>
    /// Counts 30-unit ground segments. moveOrig and moveClone both read and increment it, so the
    /// two pieces leapfrog one another; SpawnGrass also increments it.
    /// </summary>
    public int GrassMnog = 1;

    public bool d1canSpawn = true;
    public GameObject d1pref;
    public GameObject hill_pref;

    /// <summary>
    /// DangerRangeMin and DangerRangeMax bound an int Random.Range, which excludes the maximum, so
    /// the defaults 0 and 3 give pos 0, 1 or 2.
    /// </summary>
    public int DangerRangeMin;
    public int DangerRangeMax = 3;

    /// <summary>
    /// hill_r1 and hill_r2 bound the int draw for hill_pos, maximum excluded, so the default 6 is
    /// never drawn.
    /// </summary>
    public int hill_r1;
    public int hill_r2 = 6;
    public int hill_rot;

    public int enemy_r1;
    public int enemy_r2 = 3;

    public float spos;
    /// <summary>
    /// Lane code for the last danger: 1 is x -2, 2 is x 2 and 3 is x 0. Any other value leaves spos
    /// at its previous value.
    /// </summary>
    public int pos;

    public float hill_spos;
    public int hill_pos;

    public float enemy_spos;
    public int enemy_pos;

    public GameObject clone;
    public int biom;
    public GameObject biom_pref;
    public bool spawn_biom = true;
    public GameObject cave_body;
    public GameObject cave_body1;
    public GameObject cave_body2;
    public GameObject cave_body3;
    public GameObject cave_body4;
    public CaveAtmosphere cave_script;
    public main_cave_body cave_body_script;
    public GameObject forest_pref;
    public forest_spawn forest_script;

    public Text score_text;
    public Text x_factor_text;
    public Text x_factor1_text;
    public Text coin_text;
    public Text shop_coin_text;
    public Button start_button;
    public Button restart_button;
    public Button scroll_button;
    public Button scroll1_button;
    public Button shop_button;
    public Button pause_button;
    public Button shop_exit_button;
    public Button shop_select_button;
    public Button top_button;
    public Button music_button;
    public Text select_button_text;
    public Text select1_button_text;
    public Text price_text;
    public Image logo;
    public Image coin_icon;
    public Image shop_coin_icon;
    public Image price_coin_icon;

    public float score = 0;
    public float score_speed = 5;
    public int coin_score;
    public float x_factor; 

    public GameObject enemy_creeper;
    public GameObject animal_pref;
    public GameObject spider_pref;
    public GameObject horse_pref;
    public terrainPos plane_script;

    public bool start_button_pressed;
    /// <summary>
    /// Horse lane code, with the same 1, 2 and 3 to x -2, 2 and 0 mapping. SpawnDanger sets it to a
    /// lane other than the danger's, and SpawnAnimal reads it to keep animals off that lane.
    /// </summary>
    public int horse_pos;
    public Player player;
    public GameObject stone_hill;
    public int spider_pos;
    public int zombie_random;
    /// <summary>
    /// Coin lane code, rerolled every 2 seconds by coin_rand. Here 2 is the middle lane x 0 and 3
    /// is x 2, which is not the same mapping the other spawns use.
    /// </summary>
    public int coin_pos; 
    public GameObject coin_pref;
    /// <summary>
    /// Absolute z offset for the next coin. SpawnCoin adds 5 to it after each coin.
    /// </summary>
    public int coin_mnog;
    public int animal_spos;

    public int player_cash;
    public Material skin_material;
    public Texture skin_tex1;
    public Texture skin_tex2;
    public Texture skin_tex3;
    public Texture skin_tex4;
    public Texture skin_tex5;
    public Texture skin_tex6;
    public Texture skin_tex7;
    public Texture skin_tex8;
    /// <summary>
    /// Skin shown in the shop, from 1 to 8. It is kept apart from current_skin so that browsing
    /// does not change the equipped skin.
    /// </summary>
    public int shop_skin = 1;
    public int current_skin;
    public GameObject v_mask;
    public int skin2_sellout;
    public int skin3_sellout;
    public int skin4_sellout;
    public int skin5_sellout;
    public int skin6_sellout;
    public int skin7_sellout;
    public int skin8_sellout;
    /// <summary>
    /// Set by sold: 1 when shop_skin is owned, 0 when it must be bought.
    /// </summary>
    public int player_collection;
    /// <summary>
    /// Price of the skin shown, set by skin_change. Skin 1 sets no price, so the previous value
    /// stays.
    /// </summary>
    public int price;

    public GameObject ender_pref;
    public GameObject pig_pref;
    public GameObject sheep_pref;
    public GameObject creeper_pref;
    public GameObject exp_pref;

    public GameObject music_page;

    public Button resurrected_button;
    public int record;
    public Text record_text;

    public GameObject pause_page;
    public GameObject sett_page;
    public Button sett_button;

    public Text ressurect_text;

    /// <summary>
    /// Bonus roll, rerolled every 10 seconds. Only the value 1 turns the next coin into a bonus.
    /// </summary>
    public int bonus;
    public GameObject bonus_pref;

    /// <summary>
    /// Coins added per pickup: 1 normally, 2 while the x2 timer from scoreX2 is running.
    /// </summary>
    public int score_multi = 1;

    // Use this for initialization
    public virtual void Start () {

        // Without a saved "skin" key, current_skin keeps its serialized value.
        if(PlayerPrefs.HasKey("skin"))
        current_skin = PlayerPrefs.GetInt("skin");

        // GetInt returns 0 when the key is missing, so the first run shows a record of 0.
        record = PlayerPrefs.GetInt("record");
        record_text.text = record.ToString();

        // The shop opens on the equipped skin.
        shop_skin = current_skin;

        // Toggles the biome piece on and then off, so it starts inactive after its components have
        // had their activation callbacks.
        biom_cash();

        score_text.enabled = false;
        coin_text.enabled = false;
        x_factor_text.enabled = false;
        x_factor1_text.enabled = false;
        shop_coin_text.enabled = false;
        price_text.enabled = false;
        price_coin_icon.enabled = false;

        pause_page.gameObject.SetActive(false);

        resurrected_button.gameObject.SetActive(false);
        restart_button.gameObject.SetActive(false);
        shop_exit_button.gameObject.SetActive(false);
        scroll_button.gameObject.SetActive(false);
        scroll1_button.gameObject.SetActive(false);
        shop_select_button.gameObject.SetActive(false);
        pause_button.gameObject.SetActive(false);
        music_page.gameObject.SetActive(false);
        sett_page.gameObject.SetActive(false);

        // Casting a float Random.Range from 1 to 4 truncates, giving 1, 2 or 3, and 4 only if the
        // draw is exactly 4.
        horse_pos = (int)Random.Range(1f, 4f);

        // Applies the equipped skin's texture to the shared material before any run starts.
        current_skin_change();

        if (PlayerPrefs.HasKey("balance"))
        player_cash = PlayerPrefs.GetInt("balance");

        // Sets the prompt on the resurrect button, which Update shows after a first death.
        ressurect_text.text = "Посмотреть рекламу и воскреснуть";
    }

    public virtual void Update () {
        // Runs once when the biome roll is 2 during a run, because spawn_biom is cleared at the
        // end of the block.
        if (biom == 2 && spawn_biom && start_button_pressed  )
        {
            // Places the biome piece 29.5 units beyond the forest object found by forest_find, so
            // forest_script must be assigned before this runs.
            biom_pref.transform.position = new Vector3(0, 1, forest_script.transform.position.z + 29.5f);
            biom_pref.SetActive(true);
            cave_script.spawn_forest = true;
            cave_script.spawn_forest1 = true;
            // The float draw from 1 to 3, truncated, gives lane 1 or 2, and 3 only on an exact 3.
            enemy_pos = (int)Random.Range(1f, 3f);
            StaticBatchingUtility.Combine(biom_pref);
            forest_script.biom_detection();
            spawn_biom = false;

        }

        // Score only grows while a run is active and the player is alive, so pausing with
        // timeScale 0 also stops it because deltaTime is then 0.
        if ((start_button_pressed) && !player.isDead)
        {
            // The speed rises by 0.6 per second and the score is its running integral. From speed
            // 5, after 10 seconds the speed is 11 and the score is about 5*10 + 0.3*100 = 80.
            score_speed = score_speed + Time.deltaTime * 0.6f;
            score = score + Time.deltaTime * score_speed;
            score_text.text = Mathf.RoundToInt(score).ToString();
            coin_text.text = coin_score.ToString();
            // The multiplier shown is the speed divided by 10 and rounded. A speed of 11 gives
            // 1.1, shown as "x1"; a speed of 20 shows "x2".
            x_factor = score_speed / 10;
            x_factor_text.text = "x" + Mathf.RoundToInt(x_factor);           
        }

        // After the one resurrection is used, its button stays hidden.
        if (player.resurrected)
            resurrected_button.gameObject.SetActive(false);

            // This check stands apart from the one above. A dead player who was already
            // resurrected gets only restart, and a first death gets both resurrect and restart.
            if (player.isDead && player.resurrected)
            restart_button.gameObject.SetActive(true);
        else
            if (player.isDead && !player.resurrected)
            {   
            resurrected_button.gameObject.SetActive(true);
            restart_button.gameObject.SetActive(true);
        }

    }
	
	/// <summary>
	/// Creates a static copy of the biome prefab at z 70, turned -90 degrees about y.
	/// </summary>
	public virtual void biom_spawn()
    {
        Vector3 position = new Vector3(0, 1, 70);
        Quaternion rotation = Quaternion.identity;
        rotation.eulerAngles = new Vector3(0, -90, 0);
        GameObject Instance = Instantiate(biom_pref, position, rotation) as GameObject;
        Instance.isStatic = true;
    }

    /// <summary>
    /// Places a cave piece 61.5 units ahead of this object's rounded z, parents it to the biome
    /// piece and rebatches the biome so the new child is included. It then asks the cave script to
    /// roll again. The four variants below differ only in prefab and x offset.
    /// </summary>
    public virtual void cave_body_spawn()
    {
        float x = -5;
        float y = 0;
        float z = 61.5f;
        Vector3 position;
        Quaternion rotation;
        rotation = Quaternion.identity;
        rotation.eulerAngles = new Vector3(0, -90, 0);
        GameObject Instance;
        position = new Vector3(x, y, z + Mathf.RoundToInt(this.transform.position.z));
        Instance = Instantiate(cave_body, position, rotation) as GameObject;
        Instance.transform.parent = biom_pref.transform;
        StaticBatchingUtility.Combine(Instance);
        StaticBatchingUtility.Combine(biom_pref);
        cave_body_script.cave_rand();
    }

    public virtual void cave_body1_spawn()
    {
        float x = -3;
        float y = 0;
        float z = 61.5f;
        Vector3 position;
        Quaternion rotation;
        rotation = Quaternion.identity;
        rotation.eulerAngles = new Vector3(0, -90, 0);
        GameObject Instance;
        position = new Vector3(x, y, z + Mathf.RoundToInt(this.transform.position.z));
        Instance = Instantiate(cave_body1, position, rotation) as GameObject;
        Instance.transform.parent = biom_pref.transform;
        StaticBatchingUtility.Combine(Instance);
        StaticBatchingUtility.Combine(biom_pref);
        cave_body_script.cave_rand();
    }

    public virtual void cave_body2_spawn()
    {
        float x = -3;
        float y = 0;
        float z = 61.5f;
        Vector3 position;
        Quaternion rotation;
        rotation = Quaternion.identity;
        rotation.eulerAngles = new Vector3(0, -90, 0);
        GameObject Instance;
        position = new Vector3(x, y, z + Mathf.RoundToInt(this.transform.position.z));
        Instance = Instantiate(cave_body2, position, rotation) as GameObject;
        Instance.transform.parent = biom_pref.transform;
        StaticBatchingUtility.Combine(Instance);
        StaticBatchingUtility.Combine(biom_pref);
        cave_body_script.cave_rand();
    }

    public virtual void cave_body3_spawn()
    {
        float x = -3;
        float y = 0;
        float z = 61.5f;
        Vector3 position;
        Quaternion rotation;
        rotation = Quaternion.identity;
        rotation.eulerAngles = new Vector3(0, -90, 0);
        GameObject Instance;
        position = new Vector3(x, y, z + Mathf.RoundToInt(this.transform.position.z));
        Instance = Instantiate(cave_body3, position, rotation) as GameObject;
        Instance.transform.parent = biom_pref.transform;
        StaticBatchingUtility.Combine(Instance);
        StaticBatchingUtility.Combine(biom_pref);
        cave_body_script.cave_rand();
    }

    public virtual void cave_body4_spawn()
    {
        float x = -6;
        float y = 0;
        float z = 61.5f;
        Vector3 position;
        Quaternion rotation;
        rotation = Quaternion.identity;
        rotation.eulerAngles = new Vector3(0, -90, 0);
        GameObject Instance;
        position = new Vector3(x, y, z + Mathf.RoundToInt(this.transform.position.z));
        Instance = Instantiate(cave_body4, position, rotation) as GameObject;
        Instance.transform.parent = biom_pref.transform;
        StaticBatchingUtility.Combine(Instance);
        StaticBatchingUtility.Combine(biom_pref);
        cave_body_script.cave_rand();
    }

    /// <summary>
    /// Places a ground segment 61 units ahead of this object's rounded z and counts it in
    /// GrassMnog.
    /// </summary>
    public virtual void SpawnGrass()
    {
        Vector3 position;
        float x = 0.5f;
        float y = 0.5f;
        int z = 61;
        Quaternion rotation;
        rotation = Quaternion.identity;
        rotation.eulerAngles = new Vector3(0, -90, 0);
        position = new Vector3(x, y, z + Mathf.RoundToInt(this.transform.position.z));
        Instantiate(GrassPref, position, rotation);
        GrassMnog++;
    }

    /// <summary>
    /// Places a forest piece 60.5 units ahead, with no rotation, and statically batches it.
    /// </summary>
    public virtual void SpawnForest()
    {
        float x = -1;
        float y = 1;
        float z = 60.5f;
        Vector3 position;
        Quaternion rotation;
        rotation = Quaternion.identity;
        rotation.eulerAngles = new Vector3(0, 0, 0);
        position = new Vector3(x, y, z + Mathf.RoundToInt(this.transform.position.z));
        GameObject Instance = Instantiate(forest_pref, position, rotation) as GameObject;
        StaticBatchingUtility.Combine(Instance);

    }

    /// <summary>
    /// Moves the original ground piece to the next 30-unit slot. With GrassMnog at 3 it goes to z
    /// 90 and the counter becomes 4.
    /// </summary>
    public virtual void moveOrig()
    {
        GrassPref.SetActive(true); GrassPref.transform.position = new Vector3(0, 0, 30 * GrassMnog); GrassMnog++;

    }

    /// <summary>
    /// Same as moveOrig for the clone piece. Because the counter is shared, each piece takes the
    /// slot after the other's.
    /// </summary>
    public virtual void moveClone()
    {
        clone.SetActive(true); clone.transform.position = new Vector3(0, 0, 30 * GrassMnog); GrassMnog++; 
    }

    public virtual void SpawnDanger()
    {
        int random1 = 36;
        int random2 = 48;
        // Int draw with the maximum excluded. With the defaults, pos 0 matches no branch below, so
        // spos and horse_pos keep their previous values.
        pos = Random.Range(DangerRangeMin, DangerRangeMax);
        // a is 1 or 2, and 3 only on an exact float draw of 3. In that case horse_pos is left
        // unchanged.
        int a = (int)Random.Range(1f, 3f);
        mnog = (int)this.transform.position.z;
        // Each branch moves the horse to one of the two lanes not taken by this danger. For
        // example, pos 1 puts the danger at x -2 and the horse in lane 2 or 3.
        if (pos == 1)
        {
            spos = -2;
            if (a == 1) horse_pos = 2;
            else if (a == 2) horse_pos = 3;
        }
        if (pos == 2)
        {
            spos = 2;
            if (a == 1) horse_pos = 1;
            else if (a == 2) horse_pos = 3;
        }
        if (pos == 3)
        {
            spos = 0;
            if (a == 1) horse_pos = 1;
            else if (a == 2) horse_pos = 2;
        }
        float x = spos;
        float y = 1;
        int random = Random.Range(random1, random2);
        // The danger lands 36 to 47 units ahead of this object's rounded z, plus 0.5 to sit on the
        // half-unit grid.
        Vector3 position = new Vector3(x, y, random + Mathf.RoundToInt(this.transform.position.z) + 0.5f);
        Quaternion rotation = Quaternion.identity;
        rotation.eulerAngles = new Vector3(0, 0, 0);
        GameObject Instance = Instantiate(d1pref, position, rotation) as GameObject;
    }

    /// <summary>
    /// Coroutine that allows dangers again after 3 seconds.
    /// </summary>
    public virtual System.Collections.IEnumerator SpawnDangerTimer()
    {
        yield return new WaitForSeconds(3);

        d1canSpawn = true;
    }

    public virtual void SpawnEnemy()
    {
        int random1 = 38;
        int random2 = 40;

        // Uses the lane chosen earlier by Update or by SpawnSpider. Any other value keeps the last
        // enemy_spos.
        if (enemy_pos == 1) enemy_spos = -2;
        if (enemy_pos == 2) enemy_spos = 2;
        if (enemy_pos == 3) enemy_spos = 0;

        float x = enemy_spos;
        float y = 1.7f;
        // Int draw with the maximum excluded, so the enemy is always 38 or 39 units ahead.
        int random = Random.Range(random1, random2);
        Vector3 position = new Vector3(x, y, random + Mathf.RoundToInt(this.transform.position.z));
        Quaternion rotation = Quaternion.identity;
        rotation.eulerAngles = new Vector3(-90, 180, 0);

        GameObject Instance = Instantiate(enemy_creeper, position, rotation) as GameObject;
    }

    public virtual void SpawnStoneHill()
    {
        int random_1 = 75;
        int random_2 = 95;
        // Picks a lane from 1 to 3 locally. If a is outside that range, spos stays 0, the middle
        // lane.
        int a = (int)Random.Range(1f, 4f);
        int spos = 0;
        if (a == 1) spos = -2;
        if (a == 2) spos = 2;
        if (a == 3) spos = 0;
        float x = spos;
        float y = 1;
        int random = Random.Range(random_1, random_2);
        // Stone hills land 75 to 94 units ahead, shifted back by 0.5.
        Vector3 position = new Vector3(x, y, random + Mathf.RoundToInt(this.transform.position.z)- 0.5f);
        Quaternion rotation = Quaternion.identity;
        rotation.eulerAngles = new Vector3(0, -90, 0);
        GameObject Instance = Instantiate(stone_hill, position, rotation) as GameObject;
        StaticBatchingUtility.Combine(Instance);
    }

    /// <summary>
    /// Places an ender in a random lane 12 to 17 units ahead, facing back along z.
    /// </summary>
    public virtual void SpawnEnder()
    {
        int random1 = 12;
        int random2 = 18;
        int t = (int)Random.Range(1f, 4f);
        int s = 0;
        if (t == 1) s = -2;
        if (t == 2) s = 2;
        if (t == 3) s = 0;
        float x = s;
        float y = 0.6f;
        int random = Random.Range(random1, random2);
        Vector3 position = new Vector3(x, y, random + Mathf.RoundToInt(this.transform.position.z));
        Quaternion rotation = Quaternion.identity;
        rotation.eulerAngles = new Vector3(0, 180, 0);
        GameObject Instance = Instantiate(ender_pref, position, rotation) as GameObject;
        StaticBatchingUtility.Combine(Instance);
    }

    public virtual void SpawnCreeper()
    {
        int random1 = 34;
        // With an exclusive maximum of 35, the creeper always lands exactly 34 units ahead.
        int random2 = 35;
        int a = (int)Random.Range(1f, 4f);
        int spos = 0;
        if (a == 1) spos = -2;
        if (a == 2) spos = 2;
        if (a == 3) spos = 0;
        float x = spos;
        float y = 0;
        int random = Random.Range(random1, random2);
        Vector3 position = new Vector3(x, y, random + Mathf.RoundToInt(this.transform.position.z));
        Quaternion rotation = Quaternion.identity;
        rotation.eulerAngles = new Vector3(0, 0, 0);
        GameObject Instance = Instantiate(creeper_pref, position, rotation) as GameObject;
    }
    /// <summary>
    /// Spawns the explosion prefab at this object's own x and z, at ground height.
    /// </summary>
    public virtual void SpawnExplosion()
    {
        float x = this.transform.position.x;
        float y = 0;
        Vector3 position = new Vector3(x, y, this.transform.position.z);
        Quaternion rotation = Quaternion.identity;
        rotation.eulerAngles = new Vector3(0, 0, 0);
        GameObject Instance = Instantiate(exp_pref, position, rotation) as GameObject;
    }

    public virtual void SpawnDangerHill()
    {
        int random1 = 57;
        int random2 = 63;
        // With hill_r1 0 and hill_r2 6 the draw gives 0 to 5. Values 1 and 3 both map to x -3, and
        // 0 keeps the previous hill_spos.
        hill_pos = Random.Range(hill_r1, hill_r2);
        hill_rot = (int)Random.Range(1f, 5f);
        mnog = (int)this.transform.position.z;
        if (hill_pos == 1) hill_spos = -3;
        if (hill_pos == 2) hill_spos = 0;
        if (hill_pos == 3) hill_spos = -3;
        if (hill_pos == 4) hill_spos = 3;
        if (hill_pos == 5) hill_spos = 1;
        if (hill_pos == 6) hill_spos = -1;
        float x = hill_spos;
        float y = 1;
        int random = Random.Range(random1, random2);
        Vector3 position = new Vector3(x, y, random + Mathf.RoundToInt(this.transform.position.z) - 0.5f);
        Quaternion rotation = Quaternion.identity;
        // Rotation codes 1 to 4 all give the same -90 degree turn. Any other value leaves the
        // identity rotation.
        if (hill_rot == 1) rotation.eulerAngles = new Vector3(0, -90, 0);
        if (hill_rot == 2) rotation.eulerAngles = new Vector3(0, -90, 0);
        if (hill_rot == 3) rotation.eulerAngles = new Vector3(0, -90, 0);
        if (hill_rot == 4) rotation.eulerAngles = new Vector3(0, -90, 0);
        GameObject Instance = Instantiate(hill_pref, position, rotation) as GameObject;
        StaticBatchingUtility.Combine(Instance);
    }

    /// <summary>
    /// Places a random animal 49 to 52 units ahead, in a lane other than the horse's, with a random
    /// facing.
    /// </summary>
    public virtual void SpawnAnimal()
    {
        int random_1 = 49;
        int random_2 = 53;
        int random_spos = (int)Random.Range(1f, 3f);
        int random_or = (int)Random.Range(0f, 360f);
        int randompref = (int)Random.Range(1f, 4f);

        // Each branch keeps the animal off horse_pos. For example, horse_pos 1 (x -2) puts the
        // animal at x 2 or 0. If random_spos is 3, animal_spos keeps its previous value.
        if (horse_pos == 1)
        {
            if (random_spos == 1) animal_spos = 2;
            else if (random_spos == 2) animal_spos = 0;
        }
        else if (horse_pos == 2)
        {
            if (random_spos == 1) animal_spos = -2;
            else if (random_spos == 2) animal_spos = 0;
        }
        else if (horse_pos == 3)
            if (random_spos == 1) animal_spos = 2;
        else if (random_spos == 2) animal_spos = -2;

        GameObject spawn_pref = animal_pref;
        // randompref is 1 for the default animal, 2 for a pig and 3 for a sheep. A rare 4 also
        // falls back to the default animal.
        if (randompref == 2) spawn_pref = pig_pref;
        else if (randompref == 3) spawn_pref = sheep_pref;

        float x = animal_spos;
        float y = 1.35f;
        int random = Random.Range(random_1, random_2);
        Vector3 position = new Vector3(x, y, random + Mathf.RoundToInt(this.transform.position.z));
        Quaternion rotation = Quaternion.identity;
        rotation.eulerAngles = new Vector3(0, random_or, 0);
        GameObject Instance = Instantiate(spawn_pref, position, rotation) as GameObject;
        StaticBatchingUtility.Combine(Instance);
    }

    /// <summary>
    /// Places a spider in a random lane 50 to 51 units ahead. It then spawns one of the enemy, the
    /// ender or the creeper, and chooses the enemy lane for the next call.
    /// </summary>
    public virtual void SpawnSpider()
    {
        int random_1 = 50;
        int random_2 = 52;
        spider_pos = (int)Random.Range(1f, 4f);
        zombie_random = (int)Random.Range(1f, 3f);
        int random = (int)Random.Range(0f, 3f);
        int spos = 0;
        int random_or = (int)Random.Range(0f, 360f);
        if (spider_pos == 1) spos = -2;
        if (spider_pos == 2) spos = 2;
        if (spider_pos == 3) spos = 0;
        float x = spos;
        float y = 1.25f;
        int random_pos = Random.Range(random_1, random_2);
        Vector3 position = new Vector3(x, y, random_pos + Mathf.RoundToInt(this.transform.position.z));
        Quaternion rotation = Quaternion.identity;
        rotation.eulerAngles = new Vector3(0, random_or, 0);
        GameObject Instance = Instantiate(spider_pref, position, rotation) as GameObject;
        StaticBatchingUtility.Combine(Instance);
        // The branch choice 0, 1 or 2 picks zombie, ender or creeper. SpawnEnemy here uses the
        // enemy_pos left from before, because the new lane is set only afterwards.
        if (random == 0) SpawnEnemy();
        else if (random == 1) SpawnEnder();
        else if (random == 2) SpawnCreeper();
        // Each else pairs with the nearest if. The next enemy lane is one of the two not taken by
        // this spider; for example, spider lane 1 gives enemy lane 2 or 3.
        if (spider_pos == 1) if ( zombie_random == 1) enemy_pos = 2;
            else if ( zombie_random == 2) enemy_pos = 3;
        if (spider_pos == 2) if (zombie_random == 1) enemy_pos = 1;
            else if (zombie_random == 2) enemy_pos = 3;
        if (spider_pos == 3) if (zombie_random == 1) enemy_pos = 2;
            else if (zombie_random == 2) enemy_pos = 1;

    }

    /// <summary>
    /// Places the horse in the lane SpawnDanger left in horse_pos, 58 to 64 units ahead. A code
    /// outside 1 to 3 gives the middle lane.
    /// </summary>
    public virtual void SpawnHorse()
    {
        int random_1 = 58;
        int random_2 = 65;
        int spos = 0;
        if (horse_pos == 1) spos = -2;
        if (horse_pos == 2) spos = 2;
        if (horse_pos == 3) spos = 0;
        float x = spos;
        float y = 0.5f;
        int random = Random.Range(random_1, random_2);
        Vector3 position = new Vector3(x, y, random + Mathf.RoundToInt(this.transform.position.z));
        Quaternion rotation = Quaternion.identity;
        rotation.eulerAngles = new Vector3(0, 180, 0);
        GameObject Instance = Instantiate(horse_pref, position, rotation) as GameObject;
    }

    public virtual void SpawnCoin()
    {
        int spos = 0;
        if (coin_pos == 1) spos = -2;
        else if (coin_pos == 2) spos = 0;
        else if (coin_pos == 3) spos = 2;
        // Coins are placed by the absolute offset coin_mnog, not by this object's position. With
        // coin_mnog 0 the coin lands at z 7.5, and the next one at 12.5.
        Vector3 position = new Vector3(spos, 1.2f, 7.5f + coin_mnog);
        Quaternion rotation = Quaternion.identity;
        rotation.eulerAngles = new Vector3(0, 0, 0);
        // A bonus replaces a coin only when the roll is 1. Setting bonus to 3 keeps later coins
        // normal until bonus_rand rerolls 10 seconds later.
        if (bonus == 1)
        {
            GameObject Instance1 = Instantiate(bonus_pref, position, rotation) as GameObject;
            bonus = 3;
        }
        else
        {
            GameObject Instance = Instantiate(coin_pref, position, rotation) as GameObject;
        }
        coin_mnog = coin_mnog + 5;
    }

    /// <summary>
    /// Rolls the biome (1 or 2) and schedules the next roll. Together with biom_rand_delay this
    /// forms a loop that rerolls every 20 seconds.
    /// </summary>
    public virtual void biom_rand()
    {
        biom = (int)Random.Range(1f, 3f);
        StartCoroutine(biom_rand_delay());
    }

    public virtual IEnumerator biom_rand_delay()
    {
        yield return new WaitForSeconds(20);

        biom_rand();
    }

    /// <summary>
    /// Loop partner of coin_rand: it rerolls the coin lane every 2 seconds.
    /// </summary>
    public virtual IEnumerator coin_rand_delay()
    {
        yield return new WaitForSeconds(2);

        coin_rand();
    }

    public virtual void coin_rand()
    {
        coin_pos = (int)Random.Range(1f, 4f);
        StartCoroutine(coin_rand_delay());
    }

    /// <summary>
    /// Rolls the bonus from 1 to 3 and schedules the next roll 10 seconds later, so each 10-second
    /// window has roughly a one-in-three bonus chance.
    /// </summary>
    public virtual void bonus_rand()
    {
        bonus = (int)Random.Range(1f, 4f);
        StartCoroutine(bonus_rand_delay());
    }
    public virtual IEnumerator bonus_rand_delay()
    {
        yield return new WaitForSeconds(10);

        bonus_rand();
    }

    /// <summary>
    /// Called for each coin pickup. It adds 2 while the x2 effect is active.
    /// </summary>
    public virtual void score_up()
    {
        coin_score += score_multi;
    }

    public virtual void scoreX2()
    {
        // A second pickup within 10 seconds stops the running timer, so x2 lasts 10 seconds from
        // the latest pickup.
        score_multi = 2;
        x_factor1_text.enabled = true;
        StopCoroutine("scoreX2_1");
        StartCoroutine("scoreX2_1");
    }

    /// <summary>
    /// Started by name so that scoreX2 can stop it by name. It ends the x2 effect after 10 seconds.
    /// </summary>
    public virtual IEnumerator scoreX2_1()
    {
        yield return new WaitForSeconds(10);

        x_factor1_text.enabled = false;
        score_multi = 1;
    }

    public virtual void biom_cash()
    {
        biom_pref.SetActive(true);
        biom_pref.SetActive(false);
    }

    /// <summary>
    /// Finds a forest_spawn instance in the scene. Update's biome placement depends on
    /// forest_script being set.
    /// </summary>
    public virtual void forest_find()
    {
        forest_script = (forest_spawn)FindObjectOfType(typeof(forest_spawn));
    }

    /// <summary>
    /// Stores the first terrainPos in the scene for later use.
    /// </summary>
    public virtual void plane_find()
    {
        plane_script = (terrainPos)FindObjectOfType(typeof(terrainPos));
    }

    /// <summary>
    /// Begins a run. It starts the three reroll loops, places the first coin and sets
    /// start_button_pressed, which Update checks before scoring, then swaps the menu UI for the
    /// in-run UI.
    /// </summary>
    public virtual void score_active()
    {
        biom_rand();
        coin_rand();
        bonus_rand();        
        SpawnCoin();
        start_button_pressed = true;
        score_text.enabled = true;
        logo.gameObject.SetActive(false);
        coin_icon.gameObject.SetActive(true);
        x_factor_text.enabled = true;
        start_button.gameObject.SetActive(false);
        top_button.gameObject.SetActive(false);
        shop_button.gameObject.SetActive(false);
        pause_button.gameObject.SetActive(true);
        music_button.gameObject.SetActive(false);
        sett_button.gameObject.SetActive(false);
        coin_text.enabled = true;
    }

    public virtual void shop()
    {
        // The ends disable the scroll button that leads past them; skins 2..7 can scroll both ways.
        if (shop_skin == 1)
        {
            scroll1_button.interactable = false;
            scroll_button.interactable = true;
        }
            else
            if (shop_skin == 8)
        {
            scroll1_button.interactable = true;
            scroll_button.interactable = false;
        }
            else
        {
            scroll1_button.interactable = true;
            scroll_button.interactable = true;
        }

        shop_select_button.gameObject.SetActive(true);
        scroll_button.gameObject.SetActive(true);
        scroll1_button.gameObject.SetActive(true);
        start_button.gameObject.SetActive(false);
        top_button.gameObject.SetActive(false);
        shop_button.gameObject.SetActive(false);
        music_button.gameObject.SetActive(false);
        sett_button.gameObject.SetActive(false);
        shop_coin_icon.gameObject.SetActive(true);
        shop_coin_text.enabled = true;
        shop_exit_button.gameObject.SetActive(true);
        shop_coin_text.text = player_cash.ToString();
        // sold must run before select_button_enabled because the button state reads
        // player_collection; skin_change sets the price of the skin shown.
        skin_change();
        sold();
        select_button_enabled();
    }

    /// <summary>
    /// Returns to the main menu, hides all shop and page controls and puts the equipped skin back
    /// on the material. Browsing never changes current_skin, so the preview is discarded here.
    /// </summary>
    public virtual void shop_exit()
    {
        start_button.gameObject.SetActive(true);
        top_button.gameObject.SetActive(true);
        shop_button.gameObject.SetActive(true);
        shop_coin_icon.gameObject.SetActive(false);
        scroll_button.gameObject.SetActive(false);
        scroll1_button.gameObject.SetActive(false);
        shop_select_button.gameObject.SetActive(false);
        music_button.gameObject.SetActive(true);
        music_page.gameObject.SetActive(false);
        price_coin_icon.enabled = false;
        price_text.enabled = false;
        shop_coin_text.enabled = false;
        shop_exit_button.gameObject.SetActive(false);
        sett_button.gameObject.SetActive(true);
        sett_page.gameObject.SetActive(false);
        shop_coin_text.text = player_cash.ToString();
        current_skin_change();
        shop_skin = current_skin;
    }

    /// <summary>
    /// Sets the select button for the skin shown. An unowned skin shows its price and is buyable
    /// only when player_cash covers it; an owned skin offers Select, or disabled Selected when it
    /// is already equipped.
    /// </summary>
    public virtual void select_button_enabled()
    {
        if (player_collection == 0)
        {
            // price is set by skin_change, which shop and the scroll buttons call first.
            if (player_cash >= price) shop_select_button.interactable = true; else shop_select_button.interactable = false;
            price_text.enabled = true;
            price_coin_icon.enabled = true;
            price_text.text = price.ToString();          
            select_button_text.text = "Buy";
            select1_button_text.text = "Buy";
        }
        else
        if (player_collection == 1)
        {
            price_coin_icon.enabled = false;
            price_text.enabled = false;
            shop_select_button.interactable = true;
            if (current_skin == shop_skin)
            {
                shop_select_button.interactable = false;
                select_button_text.text = "Selected";
                select1_button_text.text = "Selected";
            }
            else 
            { select_button_text.text = "Select";
                select1_button_text.text = "Select"; }
        }
    }

    /// <summary>
    /// Moves the preview right, stopping at 8, and refreshes texture, ownership and button in the
    /// same order that shop uses.
    /// </summary>
    public virtual void shop_scroll_right()
    {
        if (shop_skin < 8)
        {
            shop_skin++; scroll1_button.interactable = true;
        }
        if (shop_skin == 8)
            scroll_button.interactable = false;
        skin_change();
        sold();
        select_button_enabled();
    }

    /// <summary>
    /// Moves the preview left, stopping at 1, and refreshes the same way.
    /// </summary>
    public virtual void shop_scroll_left()
    {
        if (shop_skin > 1)
        {
            shop_skin--; scroll_button.interactable = true;
        }
        if (shop_skin == 1) scroll1_button.interactable = false;
        skin_change();
        sold();
        select_button_enabled();

    }

    /// <summary>
    /// Puts the previewed skin's texture on the shared material and sets its price. Only skin 8
    /// also shows v_mask; prices rise from 500 for skin 2 to 10000 for skin 8.
    /// </summary>
    public virtual void skin_change()
    {
        if (shop_skin == 1)
        {
            skin_material.SetTexture("_MainTex", skin_tex1);
            v_mask.gameObject.SetActive(false);
        }
        else
        if (shop_skin == 2)
        {
            skin_material.SetTexture("_MainTex", skin_tex2);
            v_mask.gameObject.SetActive(false);
            price = 500;
        }
        else
        if (shop_skin == 3)
        {
            skin_material.SetTexture("_MainTex", skin_tex3);
            v_mask.gameObject.SetActive(false);
            price = 1000;
        }

        else
        if (shop_skin == 4)
        {
            skin_material.SetTexture("_MainTex", skin_tex4);
            v_mask.gameObject.SetActive(false);
            price = 2000;
        }

        else
        if (shop_skin == 5)
        {
            skin_material.SetTexture("_MainTex", skin_tex5);
            v_mask.gameObject.SetActive(false);
            price = 3000;
        }
        else
        if (shop_skin == 6)
        {
            skin_material.SetTexture("_MainTex", skin_tex6);
            v_mask.gameObject.SetActive(false);
            price = 4000;
        }
        else
        if (shop_skin == 7)
        {
            skin_material.SetTexture("_MainTex", skin_tex7);
            v_mask.gameObject.SetActive(false);
            price = 5000;
        }
        else
        if (shop_skin == 8)
        {
            skin_material.SetTexture("_MainTex", skin_tex8);
            v_mask.gameObject.SetActive(true);
            price = 10000;
        }

    }

    /// <summary>
    /// Same texture and mask mapping as skin_change, but for the equipped skin and without touching
    /// price. A value outside 1 to 8 leaves the material unchanged.
    /// </summary>
    public virtual void current_skin_change()
    {
        if (current_skin == 1)
        {
            skin_material.SetTexture("_MainTex", skin_tex1);
            v_mask.gameObject.SetActive(false);
        }
        else
        if (current_skin == 2)
        {
            skin_material.SetTexture("_MainTex", skin_tex2);
            v_mask.gameObject.SetActive(false);
        }
        else
        if (current_skin == 3)
        {
            skin_material.SetTexture("_MainTex", skin_tex3);
            v_mask.gameObject.SetActive(false);
        }

        else
        if (current_skin == 4)
        {
            skin_material.SetTexture("_MainTex", skin_tex4);
            v_mask.gameObject.SetActive(false);
        }

        else
        if (current_skin == 5)
        {
            skin_material.SetTexture("_MainTex", skin_tex5);
            v_mask.gameObject.SetActive(false);
        }
        else
        if (current_skin == 6)
        {
            skin_material.SetTexture("_MainTex", skin_tex6);
            v_mask.gameObject.SetActive(false);
        }
        else
        if (current_skin == 7)
        {
            skin_material.SetTexture("_MainTex", skin_tex7);
            v_mask.gameObject.SetActive(false);
        }
        else
        if (current_skin == 8)
        {
            skin_material.SetTexture("_MainTex", skin_tex8);
            v_mask.gameObject.SetActive(true);
        }

    }

    public virtual void sold()
    {
        // && binds tighter than ||, so each line pairs a sold key with its skin number. Skin 1
        // counts as owned without a key.
        if ((shop_skin == 1) ||
            (PlayerPrefs.HasKey("sk2_sold")) && (shop_skin == 2) ||
            (PlayerPrefs.HasKey("sk3_sold")) && (shop_skin == 3) ||
            (PlayerPrefs.HasKey("sk4_sold")) && (shop_skin == 4) ||
            (PlayerPrefs.HasKey("sk5_sold")) && (shop_skin == 5) ||
            (PlayerPrefs.HasKey("sk6_sold")) && (shop_skin == 6) ||
            (PlayerPrefs.HasKey("sk7_sold")) && (shop_skin == 7) ||
            (PlayerPrefs.HasKey("sk8_sold")) && (shop_skin == 8))
            
              player_collection = 1;
        else
              player_collection = 0;
    }

    /// <summary>
    /// Equips the previewed skin and records it as bought. If sold had found it unowned, the price
    /// is deducted; the button's interactable state is what keeps a buy from exceeding the balance.
    /// </summary>
    public virtual void skin_select()
    {
        current_skin = shop_skin;
        // The ownership key is written before the charge; the equipped skin and the balance are
        // saved at once.
        PlayerPrefs.SetInt("skin", current_skin);
        if (shop_skin == 2) PlayerPrefs.SetString("sk2_sold", "sk2");
        else 
        if (shop_skin == 3) PlayerPrefs.SetString("sk3_sold", "sk3");
        else
        if (shop_skin == 4) PlayerPrefs.SetString("sk4_sold", "sk4");
        else
        if (shop_skin == 5) PlayerPrefs.SetString("sk5_sold", "sk5");
        else
        if (shop_skin == 6) PlayerPrefs.SetString("sk6_sold", "sk6");
        else
        if (shop_skin == 7) PlayerPrefs.SetString("sk7_sold", "sk7");
        else
        if (shop_skin == 8) PlayerPrefs.SetString("sk8_sold", "sk8");
        // player_collection still holds the value from before this call, because sold is not rerun
        // until the end, so an owned skin is not charged again.
        if (player_collection == 0)
        {
            player_cash = player_cash - price;
            PlayerPrefs.SetInt("balance", player_cash);
            shop_coin_text.text = player_cash.ToString();
        }
        sold();
        select_button_enabled();
    }

    /// <summary>
    /// Saves the record only when the score beats it, truncating the float (80.9 is stored as 80).
    /// It adds this run's coins to the saved balance, resets timeScale in case the game was paused,
    /// then reloads scene 0.
    /// </summary>
    public virtual void restart()
    {
        if (score > record)
        PlayerPrefs.SetInt("record", (int)score);
        PlayerPrefs.SetInt("balance", player_cash + coin_score);
        Time.timeScale = 1f;
        Application.LoadLevel(0);
    }

    /// <summary>
    /// Toggles pause by freezing or restoring timeScale, and shows the pause, restart and settings
    /// pages while frozen.
    /// </summary>
    public virtual void pause()
    {
        if (Time.timeScale > 0)
        {
            Time.timeScale = 0f;
            pause_page.gameObject.SetActive(true);
            restart_button.gameObject.SetActive(true);
            sett_page.gameObject.SetActive(true);
        }
        else
        if (Time.timeScale <= 0)
        {
            Time.timeScale = 1f;
            pause_page.gameObject.SetActive(false);
            restart_button.gameObject.SetActive(false);
            sett_page.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Opens the music page from the menu. It reuses the shop exit button to go back, since
    /// shop_exit also hides the music page.
    /// </summary>
    public virtual void music()
    {
        music_page.gameObject.SetActive(true);
        music_button.gameObject.SetActive(false);
        shop_exit_button.gameObject.SetActive(true);
        start_button.gameObject.SetActive(false);
        sett_button.gameObject.SetActive(false);
    }

    /// <summary>
    /// Opens the settings page. The shop exit button returns to the menu here too.
    /// </summary>
    public virtual void Options()
    {
        start_button.gameObject.SetActive(false);
        sett_button.gameObject.SetActive(false);
        sett_page.gameObject.SetActive(true);
        shop_exit_button.gameObject.SetActive(true);
        shop_button.gameObject.SetActive(false);
        music_button.gameObject.SetActive(false);
        top_button.gameObject.SetActive(false);
    }

    /// <summary>
    /// Opens an external store page in the platform's browser or store app.
    /// </summary>
    public virtual void buy_music()
    {
        Application.OpenURL("https://play.google.com/store/music/album/C418_Minecraft_Volume_Alpha?id=Bqp3qxmhaptotal5qblrf5l74fm");
    }

    public virtual void clear()
    {
        // This erases the record, the balance, the equipped skin and every purchased skin key;
        // the balance and record kept in memory are zeroed too, so restart can't save them back.
        PlayerPrefs.DeleteAll();
        player_cash = 0;
        record = 0;
    }

    public virtual void Main()
    {
    }

}
