/*
 * Creates a border container and four border views under it, passing each the model's border mesh
 * and its loop index, 0 to 3, to build itself.
 */
using strange.extensions.command.impl;
using UnityEngine;

public class CreateBordersCommand : Command
{
	[Inject]
	public CreateBordersModel CreateBordersModel { get; set; }

	[Inject]
	public PrefabsManager PrefabsManager { get; set; }

	public override void Execute()
	{
		UnityEngine.GameObject bordersContainer = this.PrefabsManager.Create<UnityEngine.GameObject>("BordersContainer");
		for (int i = 0; i < 4; i++)
		{
			BorderView borderView = this.PrefabsManager.Create<BorderView>("Border");
			borderView.transform.SetParent(bordersContainer.transform);
			// Each border gets a distinct index, so one shared mesh can be shaped differently per
			// border.
			borderView.Generate(this.CreateBordersModel.BorderMesh, i);
		}
	}
}
