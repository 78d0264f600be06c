/*
 * Drives a mining car over a graph of PointNode objects and pays coins for each finished trip.
 * Start puts the car on a random non-tower point. LoopWalk then picks a tower other than the
 * current point as EndPoint, and GoToTower gets a route from FindNerPoint, which is built by the
 * depth-first FindChannelPoint. ExcuteChannelWalk steers along that route, pays out through
 * IncomeAddCoin on arrival and calls LoopWalk again, so the car keeps travelling between towers.
 * The two Enable properties start and stop the named walk coroutines and keep them exclusive, and
 * Update turns the damp values into the speeds both walks read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 矿车控制器
/// </summary>
public class CarController : MonoBehaviour {

    [Header("等级")]
    public int Lv;
    #region 属性
    /// <summary>
    /// 出发时的时间
    /// </summary>
    public float StartTime
    {
        get;
        private set;
    }

    /// <summary>
    /// 抵达目的时的时间
    /// </summary>
    public float EndTime
    {
        get;
        private set;
    }

    /// <summary>
    /// 在旅途中所用时间
    /// </summary>
    public float UsedTime
    {
        get;
        private set;
    }
    /// <summary>
    /// 对应的采矿机对象
    /// </summary>
    private Harvester m_harvester;
    /// <summary>
    /// Copies the harvester's level. For the car entry with that level, it maps the entry's speed
    /// onto 0..1 between the speeds of entries 0 and 59 and uses the result for both damps.
    /// Example: speeds 1 and 11 with an entry speed of 6 give 0.5, which Update turns into a move
    /// speed of 1.25 on the default 0.5 to 2 range. If several entries share the level, the last
    /// one wins; a null harvester leaves level and damps unchanged.
    /// </summary>
    public Harvester MyHarvester
    {
        get { return m_harvester; }
        set
        {
            m_harvester = value;
            if (m_harvester != null)
            {
                Lv = m_harvester.Lv;
                foreach (Car car in GameControl.Instance.cars)
                {
                    if (car.Lv == m_harvester.Lv)
                    {
                        MoveSpeedDamp = Mathf.InverseLerp((float)GameControl.Instance.cars[0].Speed, (float)GameControl.Instance.cars[59].Speed, (float)car.Speed);
                        TurnSpeedDamp =MoveSpeedDamp;
                    }
                }
            }
        }
    }
    /// <summary>
    /// 是否启用随机行走
    /// </summary>
    private bool m_enableRandomWalk = false;
    public bool EnableRandomWalk
    {
        get { return m_enableRandomWalk; }
        set
        {
            // Acts only on a real change, so setting true twice starts no second coroutine.
            // Turning it on first switches channel walk off, and starting by name lets
            // StopCoroutine with the same name end it.
            if (m_enableRandomWalk != value)
            {
                m_enableRandomWalk = value;
                if (value)
                {
                    if (EnableExcuteChannelWalk)
                        EnableExcuteChannelWalk = false;

                    StartCoroutine("ExcuteRandomWalk");
                }
                else
                    StopCoroutine("ExcuteRandomWalk");
            }
        }
    }
    private bool m_enableChannelWalk = false;
    /// <summary>
    /// 是否启用通道行走
    /// </summary>
    public bool EnableExcuteChannelWalk
    {
        get { return m_enableChannelWalk; }
        set
        {
            // Mirrors EnableRandomWalk: switching on first ends any random walk, and only a change
            // starts or stops the named coroutine.
            if (m_enableChannelWalk != value)
            {
                m_enableChannelWalk = value;
                if (value)
                {
                    if (EnableRandomWalk)
                        EnableRandomWalk = false;

                    StartCoroutine("ExcuteChannelWalk");
                }
                else
                    StopCoroutine("ExcuteChannelWalk");
            }
        }
    }

    #endregion

    private void OnEnable()
    {
        // Clearing both flags keeps them in step with the coroutines, so the next set to true
        // counts as a change and starts a fresh walk.
        EnableRandomWalk = false;
        EnableExcuteChannelWalk = false;
    }
    private void Start()
    {
        transform.localScale = Vector3.one;
        // The wheel effect is cloned from the shared OtherData entry and attached at the car's
        // origin; OnDestroy removes it.
        m_goCarWheelEffect = Instantiate(GameMain.GameEntry.OtherData["CarWheelEffect"] as GameObject);
        m_goCarWheelEffect.transform.SetParent(transform);
        m_goCarWheelEffect.transform.localPosition = Vector3.zero;
        m_goCarWheelEffect.transform.localRotation = Quaternion.identity;

        if (TotalPointNodes.Instance != null)
        {
            int index;
            do
            {
                // Integer Random.Range excludes the upper bound, so the start is drawn from
                // PointList entries 1 to 18 and redrawn while it is a tower; at least one of those
                // entries must not be a tower for the loop to end.
                index = Random.Range(1, 19);
            } while (TotalPointNodes.Instance.TowerList.Contains(TotalPointNodes.Instance.PointList[index]));
            CurrentPoint = TotalPointNodes.Instance.PointList[index];

            do
            {
                index = Random.Range(1, 19);
            } while (TotalPointNodes.Instance.TowerList.Contains(TotalPointNodes.Instance.PointList[index]));

            if (TotalPointNodes.Instance.PointList[index]!=CurrentPoint)
            {
                EndPoint = TotalPointNodes.Instance.PointList[index];
            }
            transform.position = CurrentPoint.transform.position;
            PutOnGround();
        }
        LoopWalk();
    }

    public GameObject m_goCarWheelEffect;
    private void OnDisable()
    {
        EnableRandomWalk = false;
        EnableExcuteChannelWalk = false;
    }

    private void OnDestroy()
    {
        if (m_goCarWheelEffect != null)
        {
            Destroy(m_goCarWheelEffect);
        }
    }

    #region 更改部分
    [Header("路径点的忽略列表（矿车不会去这些点）")]
    [Header("矿车最小移动速度")]
    public float MinMoveSpeed = 0.5f;
    [Header("矿车最大移动速度")]
    public float MaxMoveSpeed = 2f;
    [Header("矿车移动速度阻尼值")]
    //This number is between 0 and 1, so that the car moves faster when it becomes more expensive 
    [Range(0f, 1f)] public float MoveSpeedDamp = .5f;

    /// <summary>
    /// 当前移动速度
    /// </summary>
    [Header("矿车当前移动速度")]
    [SerializeField]
    private float CurrentMoveSpeed = 0f;
    [Header("矿车最小转向速度")]
    public float MinTurnSpeed = 3f;
    [Header("矿车最大转向速度")]
    public float MaxTurnSpeed = 10f;
    [Header("矿车转向速度阻尼值")]
    //This number is between 0 and 1, so that the car rotates faster when it becomes more expensive 
    [Range(0f, 1f)] public float TurnSpeedDamp = .5f;



    [Header("矿车当前转向速度")]
    [SerializeField]
    private float CurrentTurnSpeed = 0;

    private void Update()
    {
        // Both speeds lerp from min to max by their damp; with the defaults and damps of 0.5 this
        // gives 1.25 and 6.5. The walks rotate by turnAngle × deltaTime × turn speed, so capping
        // the turn speed at 1/deltaTime keeps one frame's turn within the remaining angle; at 50
        // fps the cap is 50. The DoubleSpeed factor in the walks comes after this cap.
        CurrentMoveSpeed = Mathf.Lerp(MinMoveSpeed, MaxMoveSpeed, MoveSpeedDamp);
        CurrentTurnSpeed = Mathf.Lerp(MinTurnSpeed, MaxTurnSpeed, TurnSpeedDamp);
        CurrentTurnSpeed = Mathf.Clamp(CurrentTurnSpeed, MinTurnSpeed, 1f / Time.deltaTime);

        // One-shot request: the flag is cleared at once. If the car is not already on the tower at
        // index PointNumber, that tower becomes EndPoint and a new route starts.
        if (m_GoToTower)
        {
            m_GoToTower = false;

            if (CurrentPoint != TotalPointNodes.Instance.TowerList[PointNumber])
            {
                EndPoint = TotalPointNodes.Instance.TowerList[PointNumber];
                GoToTower();
            }
        }
    }

    [Header("用来标记上一个路径点")]
    public PointNode PreviourPoint;
    [Header("用来标记当前路径点")]
    public PointNode CurrentPoint;
    [Header("用来标记目的地路径点")]
    public PointNode EndPoint;

    [Header("塔编号")]
    [Range(0, 2)]
    public int PointNumber;

    public bool m_GoToTower = false;

    #region 寻找路径的方法
    /// <summary>
    /// 执行前往塔的逻辑
    /// </summary>
    public void GoToTower()
    {
        // With no route found the channel stays null and the car stays where it is. A trip under
        // way is stopped first, so that the walk starts again on the new route.
        CurrentChannel = FindNerPoint(CurrentPoint);

        if (CurrentChannel != null)
        {
            EnableExcuteChannelWalk = false;
            EnableExcuteChannelWalk = true;
        }

    }


    /// <summary>
    /// Holds one list per search step from FindChannelPoint. Lists that never reach EndPoint stay
    /// here and are filtered out by FindNerPoint; the whole set is cleared at each search.
    /// </summary>
    private List<List<PointNode>> targetPointStack = new List<List<PointNode>>();//遍历到目标点的所有路径
    /// <summary>
    /// 获取通向目标点的最短通道
    /// </summary>
    /// <param name="start_Point"></param>
    /// <returns></returns>
    public List<PointNode> FindNerPoint(PointNode start_Point)
    {
        //清空目标点的集合
        targetPointStack.Clear();
        //创建一个临时栈去存储遍历到目标点的路径
        List<PointNode> tempPointStack = new List<PointNode>();
        tempPointStack.Add(CurrentPoint);//把当前点加载到临时栈中
        targetPointStack.Add(tempPointStack);//把临时栈存储到目标点的集合中 
        PointNode previourPoint = null;//上一个点为空
        FindChannelPoint(ref tempPointStack, ref previourPoint, ref start_Point);//先找出所有通到目标点的通道   
        //找出最近的距离
        int minCount = int.MaxValue;//最小路径的初始值为最大值
        List<PointNode> finalChannel = null;//最短通道
        // First pass finds the fewest nodes among lists that contain EndPoint; for example, routes
        // of 4 and 3 nodes give minCount 3.
        foreach (List<PointNode> li in targetPointStack)
        {
            if (li.Contains(EndPoint))
            {
                if (li.Count < minCount)
                {
                    minCount = li.Count;
                    finalChannel = li;
                }
            }
        }
        //在最短通道中筛选路径最短的通道
        float minDistance = float.MaxValue;//初始化最短距离为无限大
        float ds = 0;//用来记录计算总距离的
        // Second pass sums the segment lengths of each route with minCount nodes and keeps the
        // shortest; for example, 3-node routes of 4+5 and 3+3 units pick the 6-unit one. If no
        // list contains EndPoint, null comes back and GoToTower does nothing.
        foreach (List<PointNode> li in targetPointStack)
        {
            if (li.Contains(EndPoint))
            {
                if (li.Count == minCount)//找到所有最短的通道（通道中节点的数量）
                {
                    List<PointNode> pointList = new List<PointNode>(li);//创建一个新的集合去保存节点的所有信息
                    ds = 0;
                    for (int i = 0; i < pointList.Count - 1; i++)
                    {
                        Vector3 pos = pointList[i].transform.position;
                        Vector3 pos2 = pointList[i + 1].transform.position;
                        ds += Vector3.Distance(pos, pos2);
                    }
                    if (ds < minDistance)//最短的距离
                    {
                        minDistance = ds;
                        finalChannel = li;
                    }
                }
            }
        }
        return finalChannel;
    }
    #endregion

    //执行在所有塔之间行走的逻辑
    private void LoopWalk()
    {
        // Draws tower indices from the whole TowerList until the pick differs from CurrentPoint.
        // If about a hundred draws all hit the current point, for example when it is the only
        // tower, it returns without starting a trip.
        int ExcuteCount = 0;

        int startIndex = 0;
        int endIndex = TotalPointNodes.Instance.TowerList.Count;


        int nextPointIndex = 0;
        do
        {
            nextPointIndex = Random.Range(startIndex, endIndex);
            EndPoint = TotalPointNodes.Instance.TowerList[nextPointIndex];

            if (ExcuteCount++ > 100)
            {
                return;
            }
        } while (EndPoint == CurrentPoint);

        GoToTower();

    }

    /// <summary>
    /// Route set by GoToTower; ExcuteChannelWalk copies it when it starts.
    /// </summary>
    List<PointNode> CurrentChannel;

    /// <summary>
    /// 进行随机行走
    /// </summary>
    private IEnumerator ExcuteRandomWalk()
    {

        Debug.LogError("********");
        yield return null;
        while (EnableRandomWalk)
        {
            bool needFindNextPoint = true;

            while (EnableRandomWalk && needFindNextPoint)
            {
                // Neighbours are scanned in array order: towers are skipped, the first other new
                // neighbour is taken, and the previous point is taken only on a 10% roll, so
                // earlier entries are favoured. If nothing is picked, the scan repeats next frame.
                for (int i = 0; i < CurrentPoint.NerPoints.Length; i++)
                {
                    if (TotalPointNodes.Instance.TowerList.Contains(CurrentPoint.NerPoints[i])) //如果相邻的点中有塔，就跳过。策划的意思是不要走到塔的位置。记得判断pointlist
                        continue;

                    if (CurrentPoint.NerPoints[i] == PreviourPoint)//如果相邻的点中是矿车刚刚走过的节点，10%的概率再走回去
                    {
                        if (UnityEngine.Random.value <= .9f)//不会走到的概率
                            continue;
                        else
                        {
                            PreviourPoint = CurrentPoint;
                            CurrentPoint = CurrentPoint.NerPoints[i];
                            needFindNextPoint = false;
                            break;
                        }
                    }
                    else
                    {
                        PreviourPoint = CurrentPoint;
                        CurrentPoint = CurrentPoint.NerPoints[i];
                        needFindNextPoint = false;
                        break;
                    }
                }

                yield return null;
            }

            // Each frame the car moves along its own forward axis and is snapped to the ground,
            // then turns toward the target within the surface plane. The angle becomes negative
            // when the cross product of target direction and forward lies within 10° of up. A
            // fraction of it is applied: 30° off at turn speed 6.5 and deltaTime 0.02 turns 3.9°.
            // A distance of 0.2 ends the leg, and DoubleSpeed triples both rates.
            while (EnableRandomWalk && Vector3.Distance(CurrentPoint.transform.position, transform.position) > 0.2f)//矿车与当前节点含义，对比来向着当前点行走。0.2即为误差值
            {
                transform.Translate(Vector3.forward.normalized * Time.deltaTime * CurrentMoveSpeed * (GameMain.GameEntry.OtherData.DoubleSpeed ? 3 : 1) * 0.55f);
                PutOnGround();

                Vector3 moveDirection = CurrentPoint.transform.position - transform.position;
                moveDirection = Vector3.ProjectOnPlane(moveDirection, transform.up);

                float turnAngle = Vector3.Angle(moveDirection, transform.forward);//返回该单位的向前方向和目标方向之间的角度      
                if (Vector3.Angle(transform.up, Vector3.Cross(moveDirection, transform.forward)) < 10)
                    turnAngle *= -1;

                transform.Rotate(transform.up, turnAngle * Time.deltaTime * CurrentTurnSpeed * (GameMain.GameEntry.OtherData.DoubleSpeed ? 3 : 1)); //控制选择点的转向目标角度跟min和max有关的两个数值的百分之多少，如果为1，就必须转向目标角度，为0时，不转向目标角度
                yield return null;
            }
            yield return null;

        }
    }

    /// <summary>
    /// 执行通过通道行走
    /// </summary>
    private IEnumerator ExcuteChannelWalk()
    {
        // The copy keeps this walk on its route if GoToTower replaces CurrentChannel mid-trip. The
        // first node is the starting point, so that leg usually ends at once.
        List<PointNode> pnl = new List<PointNode>(CurrentChannel);

        StartTime = Time.time;
        for (int i = 0; i < pnl.Count; i++)//执行走的节点的逻辑
        {
            CurrentPoint = pnl[i];//矿车当前通道点
            while (EnableExcuteChannelWalk && Vector3.Distance(transform.position, pnl[i].transform.position) > 0.2f)
            {
                transform.Translate(Vector3.forward.normalized * Time.deltaTime * CurrentMoveSpeed * (GameMain.GameEntry.OtherData.DoubleSpeed ? 2 : 1) * 0.65f);
                PutOnGround();

                Vector3 moveDirection = CurrentPoint.transform.position - transform.position;
                moveDirection = Vector3.ProjectOnPlane(moveDirection, transform.up);

                float turnAngle = Vector3.Angle(moveDirection, transform.forward);
                if (Vector3.Angle(transform.up, Vector3.Cross(moveDirection, transform.forward)) < 10)
                    turnAngle *= -1;

                transform.Rotate(transform.up, turnAngle * Time.deltaTime * CurrentTurnSpeed * (GameMain.GameEntry.OtherData.DoubleSpeed ? 2 : 1));
                yield return null;
            }
        }
        // After arrival, trip seconds times the income rate go to IncomeAddCoin, and LoopWalk
        // starts the next trip.
        EnableExcuteChannelWalk = false;
        EndTime = Time.time;
        UsedTime = EndTime - StartTime;
        // The tech bonus is Buff / 10000 from the config row at the tech level plus 41; for
        // example, level 3 reads row 44, and a Buff of 500 adds 0.05. The base profit for the
        // current base level is added, and the super mine term becomes 0 while the super mine is
        // off.
        int techGrade = (int)Singleton<TechnologySystem>.Instance.TechnologySets[TechnologyType.SuperMineProfitability].techNodeData.Level;
        float techIncrement = (float)Singleton<TechnologySystem>.Instance.TechDataConfigInfo[techGrade + 42 - 1].Buff / 10000f;
        float superMineIncome = (float)(Singleton<BaseSystem>.Instance.BaseDataConfigInfo[Singleton<BaseSystem>.Instance.currentBaseLv - 1].SuperMineProfits + techIncrement);
        if (!GameMain.GameEntry.OtherData.EnableSuperMine)
            superMineIncome = 0;

        // Example: CurrentIncomeCount 1, a super mine term of 0.05 and DoubleSpeed on give 2.1, so
        // a 10-second trip passes 21. MyHarvester must be set by the first arrival, since its Lv
        // picks the car entry.
        float income = (GameMain.GameEntry.OtherData.DoubleSpeed ? 2 : 1) * (GameMain.GameEntry.OtherData.CurrentIncomeCount + superMineIncome);
        IncomeAddCoin(MyHarvester.Lv, UsedTime * income);
        LoopWalk();
    }

    /// <summary>
    /// 限制在地面上
    /// </summary>
    private void PutOnGround()
    {
        // Casts from a point 5 units from the planet centre, on the line through the car, toward
        // the centre; a car at centre + (3, 0, 0) casts from centre + (5, 0, 0) along −x. Only a
        // nearest hit on the Ground layer moves the car to the hit point, and a normal more than
        // 1° off up rotates the car to match.
        Vector3 point = (transform.position - TotalPointNodes.Instance.transform.position).normalized * 5 + TotalPointNodes.Instance.transform.position;
        m_ray.origin = point;
        m_ray.direction = TotalPointNodes.Instance.transform.position - point;
        if (Physics.Raycast(m_ray, out m_hit))
        {
            //确定物体的射线与地面交点是否也为在行星轨道上 
            if (m_hit.collider.gameObject.layer == LayerMask.NameToLayer("Ground"))
            {
                //更新当前位置
                transform.position = m_hit.point;
                //跟随交点平面转向  
                if (Vector3.Angle(m_hit.normal, transform.up) > 1)
                    transform.rotation = Quaternion.FromToRotation(transform.up, m_hit.normal) * transform.rotation;

            }
        }
    }
    private Ray m_ray;
    private RaycastHit m_hit;

    #region 寻找通道的方法
    /// <summary>
    /// 找到相邻节点
    /// </summary>
    /// <param name="pnstack"></param>
    /// <param name="previourPoint"></param>
    /// <param name="startPoint"></param>
    private void FindChannelPoint(ref List<PointNode> pnstack, ref PointNode previourPoint, ref PointNode startPoint)
    {
        // Depth-first search over paths without repeated nodes. If EndPoint is a direct neighbour
        // not yet on the path, it is appended and this branch stops without trying other
        // neighbours.
        for (int i = 0; i < startPoint.NerPoints.Length; i++)
        {
            if (startPoint.NerPoints[i] == EndPoint && !pnstack.Contains(EndPoint))//如果要求的节点不在堆栈中
            {
                pnstack.Add(EndPoint);//添加要去的节点
                return;
            }
        }

        // Each neighbour that is not the node just left and not already on the path is tried. The
        // path is snapshotted and stored, the neighbour is appended and searched, and the snapshot
        // then becomes the path for the next neighbour. Stored lists are later extended, so
        // finished routes appear in targetPointStack as lists containing EndPoint.
        for (int i = 0; i < startPoint.NerPoints.Length; i++)
        {
            if (startPoint.NerPoints[i] != previourPoint && !pnstack.Contains(startPoint.NerPoints[i]))
            {
                List<PointNode> tempList = new List<PointNode>(pnstack); //把已经确定通向最终结果的节点的集合保存到临时集合tempList中
                pnstack.Add(startPoint.NerPoints[i]);//向临时栈中添加一个目标点
                targetPointStack.Add(tempList);//把输入栈保存到存储目标栈中
                FindChannelPoint(ref pnstack, ref startPoint, ref startPoint.NerPoints[i]);//寻找目标点
                pnstack = tempList;
            }
        }
    }
    #endregion

    //产生金币数
    private void IncomeAddCoin(int lv, float time) 
    {
        // Coins are time × Income of cars[lv − 1], so level 1 reads entry 0; for example, 21 × 3
        // gives 63. The "#0.0" format and parse round to one decimal, so 2.46 becomes 2.5. The
        // event carries this gameObject so that the WindScoreComponent on the same object shows
        // the text.
        double countCoin =  time * GameControl.Instance.cars[lv - 1].Income;
        countCoin = double.Parse(countCoin.ToString("#0.0"));
        string coin = ProductEfficiency(Unit2String.UType(GameControl.Instance.cars[lv - 1].IncomeUnit), countCoin);
        ArchiveManager.Coin = CalculatorUtil.Addtion(ArchiveManager.Coin, coin);
        //使用EventMgr事件分发统一接收事件
        EventMgr.Ins.DispatchCoreEvent(EventID.EID_IncomeWindScore, new object[] { coin, this.gameObject });
        MainUIForm.Current.UpdateMoney();
    }
    //生产效率
    private string ProductEfficiency(UnitType incomeUnit, double incomeSum)
    {
        return Unit2String.UnitToString(incomeSum, incomeUnit); //产出金币
    }




    #endregion
}
