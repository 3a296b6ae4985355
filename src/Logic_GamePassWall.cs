using GARMERO;
using UnityEngine;
using VContainer;

/// <summary>
/// Publishes game-pass when something enters the trigger. No collider filter is applied.
/// </summary>
public class Logic_GamePassWall : Logic
{
    [Inject] private MessagePipe.IPublisher<OnGamePassEvent> gamepass;
    private bool istrigger;
    protected override void OnShow()
    {
        // A wall shown again from the pool can be passed again.
        istrigger = false;
    }
    private void OnTriggerEnter(Collider other)
    {
        // Keeps the pass event to a single publish per show.
        if(istrigger) return;
        gamepass.Publish(new OnGamePassEvent("很棒！"));
        istrigger = true;
    }
}
