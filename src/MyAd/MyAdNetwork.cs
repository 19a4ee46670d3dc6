/*
 * Picks a concrete ad adapter by name and presents it as one object. Every interface call is
 * passed straight to the chosen adapter, and every adapter event is re-raised from this object's
 * own events. "Unity" creates a UnityAdAdapter component on a new persistent game object,
 * "Adcolony" constructs an AdcolonyAdapter, and any other name falls back to AdColony. Forwarding
 * is wired once, in the constructor, so subscribers attached here receive every adapter event
 * raised after they subscribe.
 */
using System;

namespace MyAd
{
    public class MyAdNetwork : IAdNetwork, IInterstitialAdNetwork, IRewardAdNetwork
    {
        public event EventHandler<EventArgs> OnAdClosed = delegate { };
        public event EventHandler<EventArgs> OnAdFailedToLoad = delegate { };
        public event EventHandler<EventArgs> OnAdLeavingApplication = delegate { };
        public event EventHandler<EventArgs> OnAdLoaded = delegate { };
        public event EventHandler<EventArgs> OnAdOpening = delegate { };
        public event EventHandler<EventArgs> OnAdRewarded = delegate { };
        public event EventHandler<EventArgs> OnAdStarted = delegate { };
        public event EventHandler<EventArgs> OnAdSkipping = delegate { };
        public event EventHandler<EventArgs> OnAdLimited = delegate { };

        /// <summary>
        /// Set in the constructor and never null afterwards, because an unrecognised name falls
        /// back to AdColony.
        /// </summary>
        IAdNetwork network;
        string Type = "Adcolony";
        public MyAdNetwork(string typeNetwork)
        {
            switch (typeNetwork)
            {
                case ("Unity"):
                    // A MonoBehaviour lives on a game object; this one outlasts scenes, as its owner does.
                    UnityEngine.GameObject host = new UnityEngine.GameObject("UnityAdAdapter");
                    UnityEngine.Object.DontDestroyOnLoad(host);
                    network = host.AddComponent<UnityAdAdapter>();
                    break;
                case ("Adcolony"):
                    network = new AdcolonyAdapter();
                    break;
                default:
                    break;
            }
            // An unrecognised name falls back to AdColony, whose events are forwarded too.
            if (network == null)
            {
                network = new AdcolonyAdapter();
                AddHandle();
            }
            else
            {
                AddHandle();
            }
            Type = typeNetwork;
        }

        /// <summary>
        /// Call this before the other methods, since both adapters do their SDK setup and first
        /// load here.
        /// </summary>
        public void CreateAd()
        {
            network.CreateAd();
        }

        public void CreateInterstitialAd()
        {
            network.CreateInterstitialAd();
        }

        public void CreateRewardAd()
        {
            network.CreateRewardAd();
        }

        public bool IsLoaded()
        {
            return network.IsLoaded();
        }

        public void LoadAd(string adUnitId = "")
        {
            network.LoadAd(adUnitId);
        }

        public void PlayAd()
        {
            network.PlayAd();
        }

        /// <summary>
        /// Each handler passes the inner adapter's sender through unchanged, so subscribers see the
        /// adapter, not this wrapper, as the sender. Because every event was initialised with an
        /// empty delegate, forwarding works even when nobody has subscribed to this object.
        /// </summary>
        private void AddHandle()
        {
            network.OnAdLoaded += (sender, args) =>
            {
                this.OnAdLoaded(sender, args);
            };

            network.OnAdFailedToLoad += (sender, args) =>
            {
                this.OnAdFailedToLoad(sender, args);
            };

            network.OnAdOpening += (sender, args) =>
            {
                this.OnAdOpening(sender, args);
            };

            network.OnAdStarted += (sender, args) =>
            {
                this.OnAdStarted(sender, args);
            };

            network.OnAdRewarded += (sender, args) =>
            {
                this.OnAdRewarded(sender, args);
            };

            network.OnAdClosed += (sender, args) =>
            {
                this.OnAdClosed(sender, args);
            };

            network.OnAdLeavingApplication += (sender, args) =>
            {
                this.OnAdLeavingApplication(sender, args);
            };
            network.OnAdSkipping += (sender, args) =>
            {
                this.OnAdSkipping(sender, args);
            };
            network.OnAdLimited += (sender, args) =>
            {
                this.OnAdLimited(sender, args);
            };
        }

        public bool IsInit()
        {
            return network.IsInit();
        }
    }
}
