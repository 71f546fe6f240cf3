/*
 * Static helpers that recolor an object by swapping the materials on its renderer, either for a
 * dome or for an arrow, based on how two squad types match up. Every public highlight method first
 * calls Init, which loads the shared materials from Resources the first time only. Dome highlights
 * replace the renderer's material outright. Arrow highlights keep the first material and add a
 * second one, and Clear trims the list back to that first material.
 */
using UnityEngine;


public class HilightDomeScript : MonoBehaviour
{
    private static Material green_mat = null;
    private static Material red_mat = null;
    private static Material blue_mat = null;
    private static Material white_mat = null;
    private static Material green_mat_arrow = null;
    private static Material red_mat_arrow = null;

    static bool inited = false;

    static void Init()
    {
        // The flag is set before the loads, so the Resources loads run at most once per session no
        // matter how many highlight calls follow.
        if (inited) { return; }

        inited = true;

        green_mat = Resources.Load("Glass_1", typeof(Material)) as Material;
        red_mat = Resources.Load("Glass_2", typeof(Material)) as Material;
        white_mat = Resources.Load("Glass_3", typeof(Material)) as Material;

        green_mat_arrow = Resources.Load("Arrow_1", typeof(Material)) as Material;
        red_mat_arrow = Resources.Load("Arrow_2", typeof(Material)) as Material;
    }


    // добавление материала видимости самому объекту эффекта
    static void Change(GameObject body, Material mat)
    {
        // The new array is rebuilt from element 0 each time, so calling this again replaces the
        // second material instead of stacking a third.
        Material[] my_mats = new Material[]{ body.transform.renderer.materials[0], mat};
        body.transform.renderer.materials = my_mats;
    }

    public static void ChangeDomeMat(GameObject body, Material mat)
    {
        body.transform.renderer.material = mat;
    }

    public static void ClearDome(GameObject body, Material material_)
    {
        body.transform.renderer.material = material_;
    }

    public static void Clear(GameObject body, Material material_ = null)
    {
        if (body == null) { return; }
        // Only the first material survives, which undoes what Change added.
        Renderer r = body.transform.renderer;
        r.materials = new Material[]{ r.materials[0] };
    }

    public static void HilightByType(SquadData.SquadType player_type, SquadData.SquadType tower_type, GameObject body)
    {
        Init();

        // A dome is green only when the player's type beats the tower's type; a losing or neutral
        // match both give white.
        if (GetPriority(player_type, tower_type) == 1)
        {
            ChangeDomeMat(body, green_mat);
        }
        else
        {
            ChangeDomeMat(body, white_mat);
        }
    }

    public static void HilightByOwner(GameObject body)
    {
        Init();
        ChangeDomeMat(body, white_mat);
    }

    public static void HilightArrowByType(SquadData.SquadType player_type, SquadData.SquadType tower_type, GameObject body)
    {
        Init();

        // Both directions are tested: player AIR against tower MELEE gives green, player MELEE
        // against tower AIR gives red because GetPriority(AIR, MELEE) is 1, and equal types such
        // as AIR against AIR clear the arrow.
        if (GetPriority(player_type, tower_type) == 1)
        {
            Change(body, green_mat_arrow);
        }
        else if (GetPriority(tower_type, player_type) == 1)
        {
            Change(body, red_mat_arrow);
        }
        else
        {
            Clear(body, white_mat);
        }
    }

    public static void HilightArrowRed(GameObject body)
    {
        Init();
        Change(body, red_mat_arrow);
    }

    public static void HilightArrowWhite(GameObject body)
    {
        Init();
        Clear(body, white_mat);
    }

    /// <summary>
    /// Returns 1 when the first type beats the second in the cycle AIR over MELEE, MELEE over
    /// SHOOTING, SHOOTING over AIR, and 0 for every other pair, including equal types.
    /// </summary>
    private static int GetPriority(SquadData.SquadType player_type, SquadData.SquadType tower_type)
    {
        if (player_type == SquadData.SquadType.AIR && tower_type == SquadData.SquadType.MELEE)
        {
            return 1;
        }
        else if (player_type == SquadData.SquadType.SHOOTING && tower_type == SquadData.SquadType.AIR)
        {
            return 1;
        }
        else if (player_type == SquadData.SquadType.MELEE && tower_type == SquadData.SquadType.SHOOTING)
        {
            return 1;
        }
        return 0;
    }
}
