using UnityEngine;

namespace Game17New
{
    /// <summary>What the table asks of the control bar besides refreshing it: the spin button on or off, the bar in
    /// the main game or the free games, for the player or a watcher.</summary>
    internal sealed partial class UIGame17NewButton
    {
        internal void EnableSpin()
        {
            // Both layouts, H and V, are always switched together; every toggle in this file keeps
            // them in step.
            m_SpinButtonH.interactable = true;
            m_SpinButtonV.interactable = true;
        }

        internal void DisableSpin()
        {
            m_SpinButtonH.interactable = false;
            m_SpinButtonV.interactable = false;
        }

        /// <summary>A spin starts: the menus close.</summary>
        internal void OnSpinStart()
        {
            HideBetMenu();
            ToggleAutoSelect(true);
        }

        /// <summary>Every button off (disable) or back on.</summary>
        internal void OnDisableAllButton(bool disable)
        {
            if (disable)
            {
                DisableSpin();
                DisableBetButtons();
            }
            else
            {
                EnableSpin();
                EnableBetButtons();
            }
            // Auto and turbo follow the same switch as spin and bets.
            SetAutoInteractable(!disable);
            SetTurboInteractable(!disable);
        }

        /// <summary>The bet menu shows the bet in play.</summary>
        internal void RefreshBetButtons()
        {
            if (m_BetMenuRootH.activeSelf)
            {
                // Runs only while the horizontal bet menu is open; a closed menu is left as it is.
                ToggleBetMenu(true);
                ToggleBetMenu(false);
            }
        }

        /// <summary>The main game's bar (bets, auto) or the free games' (their button).</summary>
        internal void SetMainGameMode(bool mainGame)
        {
            m_FreeGameButtonH.gameObject.SetActive(!mainGame);
            m_FreeGameButtonV.gameObject.SetActive(!mainGame);
            if (mainGame)
            {
                EnableBetButtons();
            }
            else
            {
                DisableBetButtons();
                // The bet menu is closed too, so it cannot stay open over disabled bet buttons.
                HideBetMenu();
            }
        }

        /// <summary>The player plays (bets can change) or watches.</summary>
        internal void SetPlayerMode(bool isPlayer)
        {
            if (isPlayer)
            {
                EnableBetButtons();
            }
            else
            {
                DisableBetButtons();
            }
            // Turbo is left as it is for a watcher; only auto follows the player flag.
            SetAutoInteractable(isPlayer);
        }
    }
}
