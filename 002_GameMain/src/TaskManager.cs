/*
 * Builds the list of tasks shown to the player and flags when any of them is done. SetTasks
 * filters the configured tasks from GameControl against counters kept in ArchiveManager, then
 * reorders them: marquee (1_0) tasks go behind the others and completed tasks move forward.
 * Synthesis, Video, SuperMines and Boss bump those counters and call TestingTask, which uses
 * Complete to show or hide the main UI's task warning. A counter value of -1 keeps the matching
 * daily task out of the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class TaskManager : MonoBehaviour
{
    private static TaskManager _instance;

    /// <summary>
    /// Looks up the scene object named GameControl on first use and takes its TaskManager, adding
    /// one if absent; that object must exist, or Find returns null and the call throws.
    /// </summary>
    public static TaskManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.Find("GameControl").GetComponent<TaskManager>();
                if (_instance == null)
                {
                    _instance = GameObject.Find("GameControl").AddComponent<TaskManager>();
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// Tasks currently shown, rebuilt by SetTasks; Complete and TestingTask index into this list,
    /// not into the source list.
    /// </summary>
    public List<Task> tasks = new List<Task>();

    private TaskManager()
    {

    }

    public void init()
    {
        SetTasks();
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// 初始化任务
    /// </summary>
    public void SetTasks()
    {
        // Only entries copied from this source into tasks below are shown.
        List<Task> taskList= GameControl.Instance.tasks;
        if (tasks.Count >0)
        {
            tasks.Clear();
        }
        // Set once the first pending cumulative super-mine (1_1) or boss (1_2) task is added, so
        // later tasks of that kind are skipped.
        bool Super_mines = false;
        bool Boss = false;
        for (int i = 0; i <taskList.Count; i++)
        {
            // Daily tasks 0_1 to 0_4 are left out when their counter in ArchiveManager is -1.
            if (taskList[i].type.Contains("0_1")&&ArchiveManager.DailyLogin==-1)
            {
                continue;
            }
            if (taskList[i].type.Contains("0_2")&&ArchiveManager.SynthesisCount == -1)
            {
                continue;
            }
            if (taskList[i].type.Contains("0_3")&&ArchiveManager.VideoCount == -1)
            {
                continue;
            }
            if (taskList[i].type.Contains("0_4")&&ArchiveManager.SuperMinesOne == -1)
            {
                continue;
            }
            if (taskList[i].type.Contains("1_0"))//如果是跑马灯任务 且已经完成过跑马灯任务
            {
                bool is_it_complete = false;
                // A marquee task is dropped only when GameControl.task1_0s holds an entry with the
                // same condition1 and condition2 that is marked complete.
                if (GameControl.Instance.task1_0s.Count != 0)
                {
                    for (int j = 0; j < GameControl.Instance.task1_0s.Count; j++)
                    {
                        if (GameControl.Instance.task1_0s[j].condition1 == taskList[i].condition1&& GameControl.Instance.task1_0s[j].condition2 == taskList[i].condition2&& GameControl.Instance.task1_0s[j].IsComplete==true)
                        {
                            is_it_complete = true;
                            break;
                        }
                    }
                }
                if (is_it_complete)
                {
                    continue;
                }
            }
            if (Super_mines&&taskList[i].type.Contains("1_1"))//只有第一个超级地雷任务显示 
            {
                continue;
            }
            if (Boss && taskList[i].type.Contains("1_2"))//只有第一个boss任务显示 
            {
                continue;
            }
            // The last source entry is handled apart: it is shown only when it is a 1_3 task and
            // TaskFB is below 2, and then goes to index 0.
            if (i == taskList.Count - 1)
            {
                if (taskList[i].type.Contains("1_3") && ArchiveManager.TaskFB < 2)
                {
                    tasks.Insert(0, taskList[i]);
                }
            }
            else
            {
                // Cumulative 1_1 and 1_2 tasks are added and removed again at once here; they
                // reach the list only through the threshold checks below.
                tasks.Add(taskList[i]);
                if (taskList[i].type.Contains("1_1") || taskList[i].type.Contains("1_2"))//如果是累计任务只加一个 后续自动添加 
                {
                    tasks.RemoveAt(tasks.Count - 1);
                }
            }
            // Only the first 1_1 task whose condition1 exceeds the rewards already received is
            // added. Example: thresholds 5, 10, 20 with ReceiveSuperMinesCount 5 give just the 10
            // task, since 5 is not above 5 and the flag then blocks 20.
            if (taskList[i].type.Contains("1_1") && taskList[i].condition1 > ArchiveManager.ReceiveSuperMinesCount)
            {
                tasks.Add(taskList[i]);
                Super_mines = true;
            }
            if (taskList[i].type.Contains("1_2") && taskList[i].condition1 > ArchiveManager.ReceiveBossCount)
            {
                tasks.Add(taskList[i]);
                Boss = true;
            }
        }
        /// <summary>
        /// 跑马灯任务放后面显示
        /// </summary>
        for (int i = 0; i < tasks.Count; i++)
        {
            if (tasks[i].type.Contains("1_0"))
            {
                // The tasks listed after the marquee ones (the cumulative ones, last first) move in
                // front of them; none move when a marquee task is last.
                for (int j = i; !tasks[tasks.Count - 1].type.Contains("1_0"); j++)
                {
                    Task lastTask = tasks[tasks.Count - 1];
                    tasks.RemoveAt(tasks.Count - 1);
                    tasks.Insert(j, lastTask);
                }
                // Only the first marquee task found triggers the move; the scan stops here.
                break;
            }
        }
        /// <summary>
        /// 完成的任务 放前面
        /// </summary>
        for (int i = 0; i < tasks.Count; i++)
        {
            if (tasks[i].type.Contains("1_3"))//显示fb任务
                continue;
            // A completed task is swapped toward the front one step at a time; a step is passed
            // over when the task ahead is a 1_3 task or already complete. Example: [A, B] with
            // only B complete becomes [B, A].
            if (Complete(i))
            {
                for (int j = i; j >0; j--)
                {
                    if (tasks[j-1].type.Contains("1_3"))//显示fb任务
                        continue;
                    if (Complete(j - 1))
                        continue;
                    Task a = tasks[j-1];
                    tasks[j-1] = tasks[j];
                    tasks[j]= a;
                }
            }
        }
    }
    public void TestingTask()
    {
        // Nothing changes until UnlockManager.Task() reports the feature open; otherwise the
        // warning is shown if any listed task is complete and hidden if none is.
        if (UnlockManager.Task() == false)
            return;
        bool Complete_Task = false;
        for (int i = 0; i < tasks.Count; i++)
        {
            if (Complete(i))
            {
                Complete_Task = Complete(i);
                // On the first completed task found, the material on MainUIForm's _task is cleared
                // before the warning is shown.
                MainUIForm.Current._task.material = null;
                break;
            }
        }
        if (Complete_Task)
        {
            MainUIForm.Current.taskWarning.SetActive(true);
        }
        else
        {
            MainUIForm.Current.taskWarning.SetActive(false);
        }
    }
    /// <summary>
    /// 任务是否完成
    /// </summary>
    /// <param name="i"></param>
    /// <returns></returns>
    bool Complete(int i)
    {
        // The first type substring matched picks the rule; an unmatched type, or a rule not yet
        // met, gives false. Most rules pass once a counter reaches condition1, while 0_1 needs
        // DailyLogin exactly 0 and 1_3 needs TaskFB equal to condition1.
        if (tasks[i].type.Contains("0_1"))
        {
            if (ArchiveManager.DailyLogin == 0)
                return true;
        }
        else if (tasks[i].type.Contains("0_2"))
        {
            if (tasks[i].condition1 <= ArchiveManager.SynthesisCount)
                return true;
        }
        else if (tasks[i].type.Contains("0_3"))
        {
            if (tasks[i].condition1 <= ArchiveManager.VideoCount)
                return true;
        }
        else if (tasks[i].type.Contains("0_4"))
        {
            if (tasks[i].condition1 <= ArchiveManager.SuperMinesOne)
                return true;
        }
        else if (tasks[i].type.Contains("1_0"))
        {
            // GameControl.IsComplete takes condition2 first, then condition1.
            if (GameControl.Instance.IsComplete(tasks[i].condition2, tasks[i].condition1))
                return true;
        }
        else if (tasks[i].type.Contains("1_1"))
        {
            if (tasks[i].condition1 <= ArchiveManager.SuperMinesCount)
                return true;
        }
        else if (tasks[i].type.Contains("1_2"))
        {
            if (tasks[i].condition1 <= ArchiveManager.BossCount)
                return true;
        }
        else if (tasks[i].type.Contains("1_3"))
        {
            if (tasks[i].condition1 == ArchiveManager.TaskFB)
                return true;
        }
        return false;
    }
    /// <summary>
    /// 合成
    /// </summary>
    public void Synthesis()
    {

        if (ArchiveManager.SynthesisCount != -1)//-1 时已完成
            ArchiveManager.SynthesisCount++;
        // Re-evaluating right away keeps the warning in step with the new count.
        TestingTask();

    }
    /// <summary>
    /// 看视频
    /// </summary>
    public void Video()
    {
        if (ArchiveManager.VideoCount != -1)
            ArchiveManager.VideoCount++;
        TestingTask();
    }
    /// <summary>
    /// 超级金矿
    /// </summary>
    public void SuperMines()
    {
        // SuperMinesCount, read by 1_1 tasks, rises on every call; SuperMinesOne, read by 0_4,
        // only while it is not -1.
        ArchiveManager.SuperMinesCount++;
        if (ArchiveManager.SuperMinesOne != -1)
            ArchiveManager.SuperMinesOne++;
        TestingTask();
        

    }
    /// <summary>
    /// boss
    /// </summary>
    public void Boss()
    {
        // Only BossCount changes; it is what 1_2 tasks compare against.
        ArchiveManager.BossCount++;
        TestingTask();
    }

}
