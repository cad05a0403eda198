/*
 * Runs the race track: a scrolling course texture, a goal line, and collectible seeds laid along
 * the race distance. Awake takes the course material and creates the two seed lists.
 * CourseInitialize then picks the texture for the course id, places the goal line and lays out the
 * seeds. Seeds move between the on-course list and the collected list: GetItemSeed moves one
 * across, GetItemSeedUpdate animates the collected ones, and ResetAllSeeds brings them all back.
 * Seed objects are reused across races, and new ones are instantiated only when a race needs more
 * than exist.
 */
using Boo.Lang.Runtime;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CourseManager : MonoBehaviour
{
    public GameObject CourseGo;
    public Texture[] CourseTex;
    private Material CourseMat;
    public GameObject ItemSeedGrpGo;
    public GameObject GetItemSeedGrpGo;
    public GameObject ItemSeedPrefab;
    /// <summary>
    /// Seeds lying on the course or parked out of sight, ready for reuse.
    /// </summary>
    private List<ItemSeed> ItemSeedManList;
    /// <summary>
    /// Seeds that were collected and are playing their fly-away animation.
    /// </summary>
    private List<ItemSeed> GetItemSeedManList;
    public GameObject ItemSeedGetMovePosGo;
    public GameObject GoalLineGo;
    [NonSerialized]
    public const float KYORITOPOS = 0.2f;
    [NonSerialized]
    public const float POSTOKYORI = 5f;
    private float ScrollPoint;
    public CourseManager()
    {
    }

    [NonSerialized]
    public static readonly float GLLINEPOSOFFSET = -1.5f;
    public virtual void Awake()
    {
        // Reading Renderer.material gives this renderer its own material instance, so offset and
        // texture changes affect only this course.
        CourseMat = ((MeshRenderer) CourseGo.transform.GetComponent(typeof(MeshRenderer))).material;
        ScrollPoint = 0;
        Vector2 mainTextureOffset;
        mainTextureOffset = CourseMat.mainTextureOffset;
        mainTextureOffset.x = 0;
        CourseMat.mainTextureOffset = mainTextureOffset;
        ItemSeedManList = new List<ItemSeed>();
        GetItemSeedManList = new List<ItemSeed>();
    }

    public virtual void CourseInitialize(RaceInfo data)
    {
        Vector3 localPosition;
        localPosition = CourseGo.transform.localPosition;
        localPosition.x = 0;
        CourseGo.transform.localPosition = localPosition;
        int texIndex = 0;
        float offsetY = 0;
        // Course ids come in pairs that share one of four textures. An offsetY of 0.5 or 0 picks
        // which half of the texture shows, so CourseTex needs at least four entries. If
        // Global.Assert returns on an unknown id, the defaults are used: texture 0 and offset 0.
        switch (data.CourseId)
        {
            case COURSEID.COURSEIDMIN:
                texIndex = 0;
                offsetY = 0.5f;
                break;
            case COURSEID.COURSE2:
                texIndex = 0;
                offsetY = 0;
                break;
            case COURSEID.COURSE3:
                texIndex = 1;
                offsetY = 0.5f;
                break;
            case COURSEID.COURSE4:
                texIndex = 1;
                offsetY = 0;
                break;
            case COURSEID.COURSE5:
                texIndex = 2;
                offsetY = 0.5f;
                break;
            case COURSEID.COURSE6:
                texIndex = 2;
                offsetY = 0;
                break;
            case COURSEID.COURSE7:
                texIndex = 3;
                offsetY = 0.5f;
                break;
            case COURSEID.COURSE8:
                texIndex = 3;
                offsetY = 0;
                break;
            default:
                Global.Assert(
                    "[Error][SetCourse]コースID指定ミス :" + data.CourseId
                );

                break;
        }

        CourseMat.mainTexture = CourseTex[texIndex];
        Vector2 mainTextureOffset;
        mainTextureOffset = CourseMat.mainTextureOffset;
        mainTextureOffset.y = offsetY;
        CourseMat.mainTextureOffset = mainTextureOffset;
        ScrollPoint = 0;
        Vector3 goalPosition;
        goalPosition = GoalLineGo.transform.localPosition;
        // For Kyori 500, the goal sits at x = 500 * 0.2 - 1.5 = 98.5.
        goalPosition.x = data.Kyori * KYORITOPOS + GLLINEPOSOFFSET;
        GoalLineGo.transform.localPosition = goalPosition;
        SetItemSeed(data.Kyori);
    }

    public virtual void ScrollCourse(float p)
    {
        // The offset accumulates across calls. When it drops below -1 it is pulled back by one
        // whole texture width, for example -0.95 + -0.1 = -1.05 becomes -0.05, which looks the
        // same because the texture repeats.
        ScrollPoint += p;
        if (ScrollPoint < -1f)
        {
            ScrollPoint++;
        }

        Vector2 mainTextureOffset;
        mainTextureOffset = CourseMat.mainTextureOffset;
        mainTextureOffset.x = ScrollPoint;
        CourseMat.mainTextureOffset = mainTextureOffset;
    }

    /// <summary>
    /// Places seeds at random gaps of 30 to 79 distance units (the integer Range excludes 80), for
    /// as long as the running total stays within Kyori. For Kyori 100 with gaps 40 and 50, seeds
    /// land at 40 and 90, and the next gap of at least 30 would pass 100, so placement stops. A
    /// Kyori below 30 gets no seeds.
    /// </summary>
    public virtual void SetItemSeed(int Kyori)
    {
        int distance = 0;
        int step = 0;
        Vector3 position;
        position = new Vector3(0, -20f, 0);
        int index = 0;
        int existingCount = ItemSeedManList.Count;
        // Every seed is parked at y -20 first, so seeds this race does not reuse stay out of view.
        ResetAllSeeds();
        while (true)
        {
            step = UnityEngine.Random.Range(30, 80);
            distance += step;
            if (distance > Kyori)
            {
                break;
            }

            // An existing seed object is repositioned by index; a new one is instantiated only
            // when the index runs past the earlier count.
            if (existingCount > index)
            {
                ItemSeedManList[index].SetPositionX(distance * KYORITOPOS + GLLINEPOSOFFSET);
                ItemSeedManList[index].SetOnCourse();
            }
            else
            {
                GameObject seedGo = null;
                seedGo = (GameObject) UnityEngine.Object.Instantiate(
                    ItemSeedPrefab,
                    position,
                    Quaternion.identity
                );
                seedGo.name = "seed";
                seedGo.transform.parent = ItemSeedGrpGo.transform;
                seedGo.transform.localPosition = position;
                ItemSeed itemSeed = new ItemSeed();
                // The collect animation will fly the seed toward the local position of
                // ItemSeedGetMovePosGo as it is at this moment.
                itemSeed.Initialize(seedGo, ItemSeedGetMovePosGo.transform.localPosition);
                itemSeed.SetPositionX(distance * KYORITOPOS + GLLINEPOSOFFSET);
                itemSeed.SetOnCourse();
                ItemSeedManList.Add(itemSeed);
            }

            index++;
        }
    }

    public virtual void ResetAllSeeds()
    {
        // Taking index 0 each pass drains the collected list in order, reparenting each seed back
        // under the on-course group.
        while (GetItemSeedManList.Count > 0)
        {
            GetItemSeedManList[0].obj.transform.parent = ItemSeedGrpGo.transform;
            ItemSeedManList.Add(GetItemSeedManList[0]);
            GetItemSeedManList.RemoveAt(0);
        }

        int count = ItemSeedManList.Count;
        for (int i = 0; i < count; i++)
        {
            ItemSeedManList[i].Reset();
        }
    }

    public virtual void GetItemSeed(GameObject tanego)
    {
        // The seed is reparented before the lookup, so it moves to the collected group even when
        // the lookup fails.
        tanego.transform.parent = GetItemSeedGrpGo.transform;
        int index = this.SearchItemSeedByGo(tanego);
        if (index == -1)
        {
            Global.Assert("管理配列に見つからない");
            return;
        }

        GetItemSeedManList.Add(ItemSeedManList[index]);
        ItemSeedManList.RemoveAt(index);
    }

    /// <summary>
    /// A linear search by object reference that returns the first match, or -1 when nothing
    /// matches.
    /// </summary>
    private int SearchItemSeedByGo(GameObject tgo)
    {
        int result;
        result = -1;
        int count = ItemSeedManList.Count;
        for (int j = 0; j < count; j++)
        {
            if (ItemSeedManList[j].obj == tgo)
            {
                result = j;
                break;
            }
        }

        return result;
    }

    public virtual void GetItemSeedUpdate()
    {
        // Each call advances every collected seed by one step of its fly-to animation.
        int count = GetItemSeedManList.Count;
        for (int j = 0; j < count; j++)
        {
            GetItemSeedManList[j].GetMoveAnmUpdate();
        }
    }

    public virtual void Main()
    {
    }
}
