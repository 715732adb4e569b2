/*
 * A plain BaseTowerView subclass that TowerMediator injects as its concrete view type.
 */
using UnityEngine;

public class TowerView : BaseTowerView, ITower
{

}
