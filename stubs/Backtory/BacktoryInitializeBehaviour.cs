// A plain stand-in for the Backtory SDK's initializer component, not the real SDK: it keeps its
// object (on which the game's MatchScript also sits) across scene loads. The stand-in back end
// delivers its answers through Engine.NextFrame, so this component has nothing else to do.
using UnityEngine;

namespace Backtory.Core
{
    public class BacktoryInitializeBehaviour : MonoBehaviour
    {
        void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }
    }
}
