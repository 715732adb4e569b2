/*
 * Holds an injected enemies state view, and its register and remove hooks do nothing.
 */
using strange.extensions.signal.impl;
using UnityEngine;

public class PlayerStateMediator : BaseMediator
{
    [Inject]
    public EnemiesStateView EnemiesStateView { get; set; }
    
    private EnemiesStateView enemiesStateView;
    
    public override void OnRegister()
    {
    }
    
    public override void OnRemove() 
    {
    }
}
