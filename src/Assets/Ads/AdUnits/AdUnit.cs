/*
 * Base class for every ad unit. Load asks the engine from GetEngine whether it is initialised. If
 * it is, Load raises OnAdLoading and calls the subclass's SpecificLoad. If it is not, Load
 * subscribes once to the engine's initialisation event, which calls Load again. Subclasses set
 * _initialised in their setup, and CheckInitialised throws until that happens.
 */
using System;
using Assets.Ads.AdEngines;
using Assets.Ads.Models;

namespace Assets.Ads.AdUnits
{
		public abstract class AdUnit
		{
				public event EventHandler<AdUnitEventArguments> OnShowRequest = delegate { };

				protected bool _initialised;

				public SpecificAdUnit AdUnitId;

				protected AdUnit (SpecificAdUnit adUnitId)
				{
						AdUnitId = adUnitId;
				}

				protected abstract IAdEngine GetEngine ();

				protected abstract void SpecificLoad ();

				public SpecificAdUnit GetUnitSetup ()
				{
						return AdUnitId;
				}

				protected void CheckInitialised ()
				{
						if (!_initialised) {
								throw new InvalidOperationException ("Ad unit not been initialised before");
						}
				}

				protected void ShowRequest ()
				{
						OnShowRequest (this, new AdUnitEventArguments { _AdUnit = AdUnitId });
				}

				public event EventHandler<AdUnitEventArguments> OnAdLoading = delegate { };

				/// <summary>
				/// Keeps OnEngineInitialised from being subscribed more than once while the engine
				/// is still starting. Nothing resets it, so the handler stays attached after it
				/// first fires.
				/// </summary>
				private bool initialisationRegistered;

				public virtual void Load ()
				{
						if (GetEngine ().Initialised ()) {
								// If the engine is ready but SetupUnit has not yet run on this
								// unit, Load throws here before raising any event.
								CheckInitialised ();
								OnAdLoading (this, new AdUnitEventArguments { _AdUnit = AdUnitId });
								SpecificLoad ();
						} else if (!initialisationRegistered) {
								GetEngine ().OnEngineInitialised += OnEngineInitialised;
								initialisationRegistered = true;
						}
				}

				protected void OnEngineInitialised (object sender, EventArgs e)
				{
						UnityEngine.Debug.Log ("On engine initialised "+AdUnitId.ToString());
						Load ();
				}
		}
}
