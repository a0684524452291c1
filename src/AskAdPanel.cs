using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts
{
    /// <summary>
    /// Asks whether to watch an ad to go on after a failure. Each button hides the panel and runs
    /// its action.
    /// </summary>
    public class AskAdPanel : MonoBehaviour
    {
        public Action SureAction;
        public Action CancelAction;
        public Button SureButton;
        public Button CancelButton;

        void Start()
        {
            SureButton.onClick.AddListener(Sure);
            CancelButton.onClick.AddListener(Cancel);
        }

        void Sure()
        {
            gameObject.SetActive(false);
            SureAction();
        }

        void Cancel()
        {
            gameObject.SetActive(false);
            CancelAction();
        }
    }
}
