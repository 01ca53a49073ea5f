/*
 * Loads car body materials from Resources, caches them by name, and swaps them into slots of the
 * shared material array on the car's Body renderer. The view and race setups build each name from
 * a prefix, a kind and a suffix, and leave a slot alone when its argument is null. When the image
 * is null or None, the race setups drop the image slot by copying the first three slots into a
 * shared buffer. ReleaseAll unloads every cached material and empties the cache.
 */
using UnityEngine;
using System.Collections.Generic;

public class MaterialFactory {
    /// <summary>
    /// These are the slot positions that the setup methods overwrite in the Body renderer's shared
    /// material array.
    /// </summary>
    public const int INDEX_BASE = 0;
    public const int INDEX_GLASS = 1;
    public const int INDEX_COLOR = 2;
    public const int INDEX_IMAGE = 3;

    public const string ROOT_PATH = "Materials/Car/Shaders/";
    public const string VIEW_PATH = ROOT_PATH + "View/";
    public const string RACE_PATH = ROOT_PATH + "Race/";
    public const string FAST_PATH = ROOT_PATH + "Fast/";

    /// <summary>
    /// The cache is keyed by material name only, and it also takes materials that SetupMaterial
    /// finds already on renderers.
    /// </summary>
    static Dictionary<string, Material> loadedMaterials = new Dictionary<string, Material>();

    public static Material LoadMaterial(string name, string path)
    {
        Material mat = null;
        // A null cached by an earlier failed load falls through, so the load is retried.
        if (loadedMaterials.ContainsKey(name))
        {
            mat = loadedMaterials[name];
            if (mat != null)
            {
                return mat;
            }
        }
        path += name;
        mat = Resources.Load(path, typeof(Material)) as Material;
        loadedMaterials[name] = mat;
        if (mat == null)
        {
            Debug.Log("LoadMaterial can not find:" + name);
        }        
        return mat;
    }

    public static void ReleaseAll()
    {
        // This also unloads materials that SetupMaterial registered from renderers, not only ones
        // loaded here.
        foreach (Material mat in loadedMaterials.Values)
        {
            Resources.UnloadAsset(mat);
        }
        
        loadedMaterials.Clear();
    }

    static void SetupMaterial(Material[] mats, int index, string newMat, string path)
    {
        // The load is skipped when the slot already holds a material of that name, such as slot 2
        // holding View_Color_Red when newMat is View_Color_Red.
        if (mats[index] == null || !(mats[index].name.Equals(newMat)))
        {
			// The outgoing material is registered under its own name, so a later request for that
			// name reuses it instead of loading from Resources.
			if (mats [index] != null && !(loadedMaterials.ContainsKey (mats [index].name))) {
					loadedMaterials [mats [index].name] = mats [index];
			}
            mats[index] = LoadMaterial(newMat, path);
        }
    }

    public static void SetupForView(GameObject car, CarPaintInfo info)
    {
        SetupForView(car, info.MatColor, info.MatGlass, info.MatImg);
    }

    public static void SetupForView(GameObject car, string matColor, string matGlass, string matImage)
    {
        // The car needs a direct child named Body with a renderer, and its material array needs
        // four slots whenever an image is set.
        GameObject body = car.transform.FindChild("Body").gameObject;
        Renderer bodyRender = body.renderer;
        Material[] mats = bodyRender.sharedMaterials;
        // Names are built as prefix plus value: matColor Red gives View_Color_Red, loaded from the
        // View folder.
        if (matColor != null)
        {
            SetupMaterial(mats, INDEX_COLOR, "View_Color_" + matColor, VIEW_PATH);
        }
        if (matGlass != null)
        {
            SetupMaterial(mats, INDEX_GLASS, "View_Glass_" + matGlass, VIEW_PATH);
        }
        if (matImage != null)
        {
            SetupMaterial(mats, INDEX_IMAGE, "View_Img_" + matImage, VIEW_PATH);
        }
        bodyRender.sharedMaterials = mats;        
    }

    public static void SetupForRace(GameObject car, CarPaintInfo info)
    {
        SetupForRace(car, info.MatColor, info.MatGlass, info.MatImg);
    }

    public static void SetupForRace(GameObject car, CarPaintInfo info, bool hero)
    {
        // With path View, the path-based overload builds the same names and folder as the
        // four-argument overload.
        if (GameSettings.RenderQuality < 2)
        {
            SetupForRace(car, info.MatColor, info.MatGlass, info.MatImg, "View");
        }
        else
        {
            SetupForRace(car, info.MatColor, info.MatGlass, info.MatImg);
        }
    }

    /// <summary>
    /// This three-slot buffer is shared by every race setup call that drops the image slot.
    /// </summary>
    static Material[] tempMaterials = new Material[3];

    public static void SetupForRace(GameObject car, string matColor, string matGlass, string matImage)
    {
        GameObject body = car.transform.FindChild("Body").gameObject;
        Renderer bodyRender = body.renderer;
        Material[] mats = bodyRender.sharedMaterials;
        if (matColor != null)
        {
            SetupMaterial(mats, INDEX_COLOR, "View_Color_" + matColor, VIEW_PATH);
        }
        if (matGlass != null)
        {
            SetupMaterial(mats, INDEX_GLASS, "View_Glass_" + matGlass, VIEW_PATH);
        }
        // A null or None image means the body renders without its image slot.
        if (matImage != null && !(matImage.Equals("None")) )
        {
            SetupMaterial(mats, INDEX_IMAGE, "View_Img_" + matImage, VIEW_PATH);
        }
        else {
            // Copying slots 0 to 2 gives the assigned array three materials, so a four-slot array
            // loses its index 3 image.
            tempMaterials[0] = mats[0];
            tempMaterials[1] = mats[1];
            tempMaterials[2] = mats[2];
            mats = tempMaterials;
        }
        bodyRender.sharedMaterials = mats;
    }

    public static void SetupForRace(GameObject car, string matColor, string matGlass, string matImage, string path)
    {
        GameObject body = car.transform.FindChild("Body").gameObject;
        Renderer bodyRender = body.renderer;
        Material[] mats = bodyRender.sharedMaterials;
        // For example, path Race gives the folder Materials/Car/Shaders/Race/ and, for matColor
        // Red, the name Race_Color_Red.
        string fullPath = ROOT_PATH + path + "/";
        if (matColor != null)
        {
            SetupMaterial(mats, INDEX_COLOR, path + "_Color_" + matColor, fullPath);
        }
        if (matGlass != null)
        {
            SetupMaterial(mats, INDEX_GLASS, path + "_Glass_" + matGlass, fullPath);
        }
        if (matImage != null && !(matImage.Equals("None")))
        {
            // The image always comes from the View folder with the View_Img_ prefix, whatever path
            // is.
            SetupMaterial(mats, INDEX_IMAGE, "View_Img_" + matImage, VIEW_PATH);
        }
        else
        {
            tempMaterials[0] = mats[0];
            tempMaterials[1] = mats[1];
            tempMaterials[2] = mats[2];
            mats = tempMaterials;
        }
        bodyRender.sharedMaterials = mats;
    }
}
