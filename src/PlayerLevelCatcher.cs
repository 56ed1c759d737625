/*
 * Catcher that becomes active when the player gains a level. It subscribes to
 * PlayerLevelController.OnGetNewLevel on Start and unsubscribes on destroy. ShowScreen shows the
 * new-level screen, hands it the continuation callback, and resets the flag so one level-up is
 * reported once.
 */
using System;
using UnityEngine;

public class PlayerLevelCatcher : Catcher {
    private bool isGetNewLevel;
    public override bool IsCatched {
        get {
            return isGetNewLevel;
        }
    }

    private void Start() {
        Subscribe();
    }
    private void Subscribe() {
        Singleton<PlayerLevelController>.Instance.OnGetNewLevel += SetGetNewLevel;
    }

    private void OnDestroy() {
        Unsubscribe();
    }
    private void Unsubscribe() {
        // Detaches only when the controller instance is still present, for example while objects
        // are being torn down.
        if(Singleton<PlayerLevelController>.Instance) {
            Singleton<PlayerLevelController>.Instance.OnGetNewLevel -= SetGetNewLevel;
        }
    }

    private void SetGetNewLevel() {
        isGetNewLevel = true;
    }

    public override void ShowScreen(Action afterShown) {
        base.ShowScreen(afterShown);
        // The continuation runs from the new-level screen's next button, not right away.
        GameManager.Instance.GuiController.FindScreenWithCast<ScreenNewLevel>().SetNextButtonAction(afterShown);
        GameManager.Instance.GuiController.showScreen<ScreenNewLevel>(false);
        isGetNewLevel = false;
    }
}
