/*
 * Adds nothing to BaseTowerPointView; it gives TowerPointMediator a concrete view type to inject.
 */
using UnityEngine;

public class TowerPointView : BaseTowerPointView
{

}
