/*
 * Publishes the manager components on its own GameObject as static fields during Awake, so other
 * scripts can reach them without lookups. Each field stays null until then, or if that component
 * is absent.
 */
using UnityEngine;

public  class UnitZ : MonoBehaviour
{
    public static GameManager gameManager = null;
    public static RodeManager rodeManager=null;
    public static CarManager carManager = null;
    public static DataManager dataManager = null;

    private void Awake()
    {
        gameManager = GetComponent<GameManager>();
        rodeManager = GetComponent<RodeManager>();
        carManager = GetComponent<CarManager>();
        dataManager = GetComponent<DataManager>();
    }
}
