/*
 * Connects the shop's DynamicInfinityListRenderer to GameControl's car list. Awake registers the
 * select handler and caches the list, SetData hands it to the renderer, and Current looks the
 * component up on "ShopUIForm(Clone)" on first use.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoopListExample : MonoBehaviour
{
    private static LoopListExample _instance;

    public static LoopListExample Current
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.Find("ShopUIForm(Clone)").GetComponent<LoopListExample>();
            }
            return _instance;
        }
    }

    private LoopListExample()
    {
    }

    public DynamicInfinityListRenderer m_Dl;
    public TextAsset json;
    private List<Car> cars;

    private void Awake()
    {

       m_Dl.InitRendererList(OnSelectHandler);

        cars = GameControl.Instance.cars;
    }


    public void SetData()
    {
        // The renderer receives the same list object that GameControl owns.
        m_Dl.SetDataProvider(cars);
    }

    void OnSelectHandler(DynamicInfinityItem item)
    {
        print("on select " + item);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
        }
    }
}
