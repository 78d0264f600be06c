/*
 * Writes plain-text lists of project asset names, one name per line, when an inspector flag is
 * ticked at run time. Update polls the four flags. For each ticked flag it clears the flag,
 * generates that list and deactivates the GameObject, so Update stops after that frame, though
 * other flags ticked in the same frame still run. Each generator lists only the direct files of a
 * configured folder. It keeps those whose suffix matches the asset type and stores the names that
 * GameEntry.OtherData.GetOnlyAssetsName returns. The sprite generator also writes an index of
 * sprite folders plus one list per folder.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using GameMain;

public class CreateAssetsNameFile : MonoBehaviour
{
    public string filePath;
    [Header("是否生成UISprite表")]
    public bool m_createUISpriteList = false;
    [Header("UI界面路径")]
    public string m_uiSpritePath;

    [Header("******************************************")]
    [Header("是否生成实体表")]
    public bool m_createEntitiesList = false;
    [Header("实体路径")]
    public string m_entitiesPath;
    [Header("实体表路径")]
    public string m_entitiesListPath;

    [Header("******************************************")]
    [Header("是否生成UI界面表")]
    public bool m_createUIFormList = false;
    [Header("UI界面路径")]
    public string m_uiFormPath;
    [Header("UI界面表路径")]
    public string m_uiFormListPath;

    [Header("******************************************")]
    [Header("是否生成Shader列表")]
    public bool m_createShaderList = false;
    [Header("Shader路径")]
    public string m_shaderPath;
    [Header("Shader列表路径")]
    public string m_shaderListPath;

    private void Awake()
    {

    }

    private void Update()
    {
        if (m_createUISpriteList)
        {
            // The flag is cleared before generating, so if the generator throws, it is not retried
            // on the next frame.
            m_createUISpriteList = false;
            CreateUISpritesListFiles();
            this.gameObject.SetActive(false);
        }
        if (m_createEntitiesList)
        {
            m_createEntitiesList = false;
            CreateEntitiesListFiles();
            this.gameObject.SetActive(false);
        }
        if (m_createUIFormList)
        {
            m_createUIFormList = false;
            CreateUIFormListFiles();
            this.gameObject.SetActive(false);
        }
        if (m_createShaderList)
        {
            m_createShaderList = false;
            CreateShaderListFiles();
            this.gameObject.SetActive(false);
        }
    }

    private void CreateUISpritesListFiles()
    {
        // Paths are relative to the process working directory, which is the project root in the
        // editor. Only direct subfolders are listed, not nested ones.
        string[] folders = Directory.GetDirectories(Directory.GetCurrentDirectory() + "/" + m_uiSpritePath);

        // The index file lists every sprite folder name in the order Directory.GetDirectories
        // returns them, and the old file is removed first.
        if (File.Exists(Directory.GetCurrentDirectory() + "/Assets/GameMain/Configs/TotalUISpriteSets.txt"))
        {
            File.Delete(Directory.GetCurrentDirectory() + "/Assets/GameMain/Configs/TotalUISpriteSets.txt");
        }
        using (StreamWriter sw = new StreamWriter(Directory.GetCurrentDirectory() + "/Assets/GameMain/Configs/TotalUISpriteSets.txt"))
        {
            for (int i = 0; i < folders.Length; i++)
            {
                sw.WriteLine(GameEntry.OtherData.GetOnlyAssetsName(folders[i]));
            }
            sw.Close();
            sw.Dispose();
        }

        for (int i = 0; i < folders.Length; i++)
        {
            string[] files = Directory.GetFiles(folders[i]);

            // Each folder's list file takes the folder's name from GetOnlyAssetsName. The
            // UISpriteList directory must already exist, because StreamWriter does not create
            // directories and throws otherwise.
            string listPath = Directory.GetCurrentDirectory() + "/Assets/GameMain/Configs/UISpriteList/" + GameEntry.OtherData.GetOnlyAssetsName(folders[i]) + ".txt";

            if (File.Exists(listPath))
            {
                File.Delete(listPath);
            }

            using (StreamWriter sw = new StreamWriter(listPath))
            {
                for (int j = 0; j < files.Length; j++)
                {
                    // Only png files are listed, and nested subfolders of a sprite folder are not
                    // searched.
                    if (GameEntry.OtherData.GetAssetSuffix(files[j]) == "png")
                    {
                        sw.WriteLine(GameEntry.OtherData.GetOnlyAssetsName(files[j]));
                    }
                }
                sw.Close();
                sw.Dispose();
            }
        }
    }

    private void CreateEntitiesListFiles()
    {
        // The configured list path is relative to the working directory, and any earlier list is
        // deleted before the new one is written.
        if (File.Exists(Directory.GetCurrentDirectory() + "/" + m_entitiesListPath))
        {
            File.Delete(Directory.GetCurrentDirectory() + "/" + m_entitiesListPath);
        }

        // GetFiles is not recursive, so prefabs in subfolders of the entity folder are left out.
        // Names are collected first, then written in one pass.
        string[] arr = Directory.GetFiles(Directory.GetCurrentDirectory() + "/" + m_entitiesPath);
        List<string> list = new List<string>();
        for (int i = 0; i < arr.Length; i++)
        {
            if (GameEntry.OtherData.GetAssetSuffix(arr[i]) == "prefab")
            {
                list.Add(GameEntry.OtherData.GetOnlyAssetsName(arr[i]));
            }
        }

        // If the list file's directory is missing, StreamWriter throws and nothing is written,
        // while the old list has already been deleted.
        using (StreamWriter sw = new StreamWriter(Directory.GetCurrentDirectory() + "/" + m_entitiesListPath))
        {
            for (int i = 0; i < list.Count; i++)
            {
                sw.WriteLine(list[i]);
            }
            sw.Close();
            sw.Dispose();
        }
    }

    /// <summary>
    /// Follows the same steps as the entity list, applied to the UI form folder and its prefabs.
    /// </summary>
    private void CreateUIFormListFiles()
    {
        if (File.Exists(Directory.GetCurrentDirectory() + "/" + m_uiFormListPath))
        {
            File.Delete(Directory.GetCurrentDirectory() + "/" + m_uiFormListPath);
        }

        string[] arr = Directory.GetFiles(Directory.GetCurrentDirectory() + "/" + m_uiFormPath);
        List<string> list = new List<string>();
        for (int i = 0; i < arr.Length; i++)
        {
            if (GameEntry.OtherData.GetAssetSuffix(arr[i]) == "prefab")
            {
                list.Add(GameEntry.OtherData.GetOnlyAssetsName(arr[i]));
            }
        }

        using (StreamWriter sw = new StreamWriter(Directory.GetCurrentDirectory() + "/" + m_uiFormListPath))
        {
            for (int i = 0; i < list.Count; i++)
            {
                sw.WriteLine(list[i]);
            }
            sw.Close();
            sw.Dispose();
        }
    }

    /// <summary>
    /// Follows the same steps again, keeping the files whose suffix is shader.
    /// </summary>
    private void CreateShaderListFiles()
    {
        if (File.Exists(Directory.GetCurrentDirectory() + "/" + m_shaderListPath))
        {
            File.Delete(Directory.GetCurrentDirectory() + "/" + m_shaderListPath);
        }

        string[] arr = Directory.GetFiles(Directory.GetCurrentDirectory() + "/" + m_shaderPath);
        List<string> list = new List<string>();
        for (int i = 0; i < arr.Length; i++)
        {
            if (GameEntry.OtherData.GetAssetSuffix(arr[i]) == "shader")
            {
                list.Add(GameEntry.OtherData.GetOnlyAssetsName(arr[i]));
            }
        }

        using (StreamWriter sw = new StreamWriter(Directory.GetCurrentDirectory() + "/" + m_shaderListPath))
        {
            for (int i = 0; i < list.Count; i++)
            {
                sw.WriteLine(list[i]);
            }
            sw.Close();
            sw.Dispose();
        }
    }
}
