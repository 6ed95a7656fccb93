/*
 * Acts as a single hub through which game parts publish and hear about gameplay, timer, currency,
 * UI and account happenings without holding references to one another. Listeners attach handlers
 * to the public events of the shared object returned by Instance. Publishers call the matching
 * public raising method, which forwards its argument to the attached handlers in the order they
 * were attached. Each raising method first checks whether its event has any handler and returns
 * without doing anything when none is attached. The object keeps no state besides the handler
 * lists behind its events, so nothing is stored or replayed, and a handler attached after a raise
 * never sees that raise.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// No constructor is declared, so C# supplies a public parameterless one. An object made with new
/// therefore has its own events, not connected to those of Instance, so listeners and publishers
/// must both go through Instance to reach each other.
/// </summary>
public class GameEventManager
{
    /// <summary>
    /// Holds the shared object. It is null until Instance is first read, and the getter never
    /// replaces it afterwards, so handlers attached to it stay attached unless they are removed
    /// with -=.
    /// </summary>
    private static GameEventManager instance;

    /// <summary>
    /// Parameterless handler signature used by every signal-only event except
    /// GameEventCompletedAction. GameEvntCompleteAction has the same shape but is a separate type,
    /// so a delegate instance of one cannot be assigned to an event of the other, though the same
    /// method can be attached to either.
    /// </summary>
    public delegate void GameEvent();

    public delegate void GameEventBlockerIngType(Almevia.IngredientBlockers inItem);

    /// <summary>
    /// Shared by the bool events; the raising methods decide per event whether the bool has a
    /// default.
    /// </summary>
    public delegate void GameEventBool(bool value);

    /// <summary>
    /// The eNone default on inBlocker applies only when a delegate of this type is invoked directly
    /// with the argument omitted. OnEventCollectibleItemCollected always passes the blocker
    /// explicitly, so handlers get whatever that method received.
    /// </summary>
    public delegate void GameEventCollectibleIngType(
      Almevia.Collectibles inItem,
      Almevia.IngredientBlockers inBlocker = Almevia.IngredientBlockers.eNone);

    public delegate void GameEventFloat(float value);

    /// <summary>
    /// List&lt;GoalDetail&gt; is a reference type, so every handler of an objectives event receives
    /// the very list object the publisher passed. Changes one handler makes to it are seen by later
    /// handlers and by the publisher.
    /// </summary>
    public delegate void GameEventGoalObjectives(List<GoalDetail> details);

    public delegate void GameEventIngredientsType(Almevia.IngredientsType inItem);

    public delegate void GameEventInt(int value);

    public delegate void GameEventLong(long value);

    public delegate void GameEventString(string value);

    public delegate void GameEvntCompleteAction();

    public delegate void GameTouchEvent(Vector3 p);

    /// <summary>
    /// These are field-like events, so code outside this class can only add or remove handlers with
    /// += and -=. Invoking them is possible only here, which is why they are raised through public
    /// methods of this class. Each backing field is null while no handler is attached.
    /// </summary>
    public event GameEventManager.GameEventGoalObjectives CollectibleObjectivesUpdate;

    public event GameEventManager.GameEventGoalObjectives InitializeObjectives;

    public event GameEventManager.GameEventGoalObjectives StarsObjectivesUpdate;

    public event GameEventManager.GameEventGoalObjectives ItemObjectivesUpdate;

    public event GameEventManager.GameEventGoalObjectives CounterBlockerObjectivesUpdate;

    public event GameEventManager.GameEventGoalObjectives ChickenEggObjectiveUpdate;

    public event GameEventManager.GameEventGoalObjectives UpdateObjectives;

    public event GameEventManager.GameEventInt UpdateRemainingMoves;

    public event GameEventManager.GameEventInt EventRecipeServed;

    public event GameEventManager.GameEventInt EventIncreaseEnergy;

    public event GameEventManager.GameEventInt EventForcedTutorialClicked;

    public event GameEventManager.GameEventInt EventOnSimpleDialogueShow;

    public event GameEventManager.GameEventInt EventOnSimpleDialogueClose;

    public event GameEventManager.GameEventInt EventAchievementClaimed;

    public event GameEventManager.GameEventInt LevelPressed;

    public event GameEventManager.GameEventFloat EventSmokeChange;

    public event GameEventManager.GameEventString EventSetEnergyTimerText;

    public event GameEventManager.GameEventString EventPlayCityNameAnim;

    public event GameEventManager.GameEventString EventUpdateSpecialOfferTimer;

    public event GameEventManager.GameEventString EventUpdateLocalStarterPackTimer;

    public event GameEventManager.GameEventString EventUpdateUnlimitedLivesTimer;

    public event GameEventManager.GameEventString SpecialEventSetEnergyText;

    public event GameEventManager.GameEventString SpecialEventSetEnergyTimerText;

    public event GameEventManager.GameEventString SpecialEventTimerText;

    public event GameEventManager.GameEventString SpecialEventTimerTextWithDHM;

    public event GameEventManager.GameEventString SubscriptionTimerFull;

    public event GameEventManager.GameEventString SubscriptionFreeTrialTimerLevelMap;

    public event GameEventManager.GameEventString IntraTournamentTimerUpdate;

    public event GameEventManager.GameEventString InterTournamentTimerUpdate;

    public event GameEventManager.GameEventString EventSetEnergyText;

    public event GameEventManager.GameEvent EventOfferPackShow;

    public event GameEventManager.GameEvent EventGoalBarFull;

    public event GameEventManager.GameEvent EventPieceFallCompleted;

    public event GameEventManager.GameEvent EventFinishRecipie;

    public event GameEventManager.GameEvent EventBackAnimationFinish;

    public event GameEventManager.GameEvent EventReduceEnergySuccess;

    public event GameEventManager.GameEvent EventTutorialDialogAnimationCompleted;

    public event GameEventManager.GameEvent EventCompleateSpecialOfferTimer;

    public event GameEventManager.GameEvent EventCompleateLocalStarterPackTimer;

    public event GameEventManager.GameEvent EventCompleteUnlimitedLivesTimer;

    public event GameEventManager.GameEvent EventTimerGiftSystemStarted;

    public event GameEventManager.GameEvent EventServerTimeReceived;

    public event GameEventManager.GameEvent EventLanguageChange;

    public event GameEventManager.GameEvent SpecialEventReduceEnergySuccess;

    public event GameEventManager.GameEvent EventCompletedForSpecialEventTimer;

    public event GameEventManager.GameEvent EventServerTimeUpdated;

    public event GameEventManager.GameEvent EventInappInitialized;

    public event GameEventManager.GameEvent EventSubscriptionInitialized;

    public event GameEventManager.GameEvent SubscriptionFreeTrialTimerFinished;

    public event GameEventManager.GameEvent EventUnlimitedHeartActivated;

    public event GameEventManager.GameEvent IntraTournamentInfoUpdate;

    public event GameEventManager.GameEvent EventChopAnimationComplete;

    public event GameEventManager.GameEventLong UpdateGoldCurrency;

    public event GameEventManager.GameEventLong UpdateStarsCurrency;

    /// <summary>
    /// Pointer handlers get the Vector3 passed through unchanged; nothing here converts or checks
    /// its coordinates.
    /// </summary>
    public event GameEventManager.GameTouchEvent EventPointerUp;

    public event GameEventManager.GameTouchEvent EventPointerDown;

    public event GameEventManager.GameTouchEvent EventPointerEnter;

    public event GameEventManager.GameEventBool EventCompleateEnvtScene;

    public event GameEventManager.GameEventBool EventCutSceneCompleate;

    public event GameEventManager.GameEventBool EventRecipeHealthFilled;

    public event GameEventManager.GameEventBool EventSubscriptionActivated;

    public event GameEventManager.GameEventBool SubscriptionInfoUIEnable;

    public event GameEventManager.GameEventBool EventFacebookLogin;

    public event GameEventManager.GameEventBool EventTournamentButtonShow;

    public event GameEventManager.GameEventBool EventCompleateCameraMove;

    public event GameEventManager.GameEventIngredientsType EventItemCollected;

    public event GameEventManager.GameEventBlockerIngType EventBlockerItemCollected;

    public event GameEventManager.GameEventCollectibleIngType EventCollectibleItemCollected;

    public event GameEventManager.GameEvent EventGridCurrentActionCompleted;

    public event GameEventManager.GameEvntCompleteAction GameEventCompletedAction;

    /// <summary>
    /// Builds the shared object on the first read and returns that same object on every later read.
    /// Whichever caller reads it first, listener or publisher, triggers creation.
    /// </summary>
    public static GameEventManager Instance
    {
      get
      {
        if (GameEventManager.instance == null)
          GameEventManager.instance = new GameEventManager();
        return GameEventManager.instance;
      }
    }

    /// <summary>
    /// This pattern is shared by the raising methods below. The null check stops an invocation on
    /// an event with no handlers, which would otherwise throw NullReferenceException. With handlers
    /// A then B attached, the call runs A and then B with the same position. If A throws, B is
    /// skipped and the exception reaches the caller of this method.
    /// </summary>
    public void onEventPointerEnter(Vector3 pos)
    {
      if (this.EventPointerEnter == null)
        return;
      this.EventPointerEnter(pos);
    }

    public void onEventTimerGiftSystemStarted()
    {
      if (this.EventTimerGiftSystemStarted == null)
        return;
      this.EventTimerGiftSystemStarted();
    }

    public void onEventPieceFallCompleted()
    {
      if (this.EventPieceFallCompleted == null)
        return;
      this.EventPieceFallCompleted();
    }

    /// <summary>
    /// Called with no argument, isSkipPressed is false, so handlers receive true only when the
    /// caller passes it explicitly.
    /// </summary>
    public void onEventCutSceneCompleate(bool isSkipPressed = false)
    {
      if (this.EventCutSceneCompleate == null)
        return;
      this.EventCutSceneCompleate(isSkipPressed);
    }

    public void onEventOfferPackShow()
    {
      if (this.EventOfferPackShow == null)
        return;
      this.EventOfferPackShow();
    }

    /// <summary>
    /// The method name differs from the event it raises, EventGridCurrentActionCompleted, so search
    /// for the event name when tracing its handlers.
    /// </summary>
    public void onEventGridActionCompleted()
    {
      if (this.EventGridCurrentActionCompleted == null)
        return;
      this.EventGridCurrentActionCompleted();
    }

    public void onEventCompleateSpecialOfferTimer()
    {
      if (this.EventCompleateSpecialOfferTimer == null)
        return;
      this.EventCompleateSpecialOfferTimer();
    }

    public void onEventCompleateLocalStarterPackTimer()
    {
      if (this.EventCompleateLocalStarterPackTimer == null)
        return;
      this.EventCompleateLocalStarterPackTimer();
    }

    /// <summary>
    /// The string is forwarded unchanged, including null or empty values, because only the event,
    /// not the argument, is checked. Handlers see exactly the text the publisher built.
    /// </summary>
    public void onEventUpdateSpecialOfferTimer(string value)
    {
      if (this.EventUpdateSpecialOfferTimer == null)
        return;
      this.EventUpdateSpecialOfferTimer(value);
    }

    public void onEventUpdateLocalStarterPackTimer(string value)
    {
      if (this.EventUpdateLocalStarterPackTimer == null)
        return;
      this.EventUpdateLocalStarterPackTimer(value);
    }

    public void OnEventUpdateUnlimitedLivesTimer(string val)
    {
      if (this.EventUpdateUnlimitedLivesTimer == null)
        return;
      this.EventUpdateUnlimitedLivesTimer(val);
    }

    public void OnEventCompleteUnlimitedLivesTimer()
    {
      if (this.EventCompleteUnlimitedLivesTimer == null)
        return;
      this.EventCompleteUnlimitedLivesTimer();
    }

    public void onEventPointerUp(Vector3 pos)
    {
      if (this.EventPointerUp == null)
        return;
      this.EventPointerUp(pos);
    }

    public void onEventPointerDown(Vector3 pos)
    {
      if (this.EventPointerDown == null)
        return;
      this.EventPointerDown(pos);
    }

    /// <summary>
    /// The int is forwarded as is with no range check, so handlers must cope with any value the
    /// publisher sends.
    /// </summary>
    public void OnRecipeServed(int id)
    {
      if (this.EventRecipeServed == null)
        return;
      this.EventRecipeServed(id);
    }

    public void OnEventSetEnergyText(string textValue)
    {
      if (this.EventSetEnergyText == null)
        return;
      this.EventSetEnergyText(textValue);
    }

    public void OnEventSetEnergyTimerText(string textValue)
    {
      if (this.EventSetEnergyTimerText == null)
        return;
      this.EventSetEnergyTimerText(textValue);
    }

    /// <summary>
    /// Raises LevelPressed, not an event named after this method.
    /// </summary>
    public void onLevelButtonPressed(int levelIndex)
    {
      if (this.LevelPressed == null)
        return;
      this.LevelPressed(levelIndex);
    }

    /// <summary>
    /// Raises EventOnSimpleDialogueClose. onSimpleDialogueShown below pairs with
    /// EventOnSimpleDialogueShow and passes the same kind of int.
    /// </summary>
    public void onSimpleDialogueClosed(int alertType)
    {
      if (this.EventOnSimpleDialogueClose == null)
        return;
      this.EventOnSimpleDialogueClose(alertType);
    }

    public void onEventAchievementClaimed(int id)
    {
      if (this.EventAchievementClaimed == null)
        return;
      this.EventAchievementClaimed(id);
    }

    public void onSimpleDialogueShown(int alertType)
    {
      if (this.EventOnSimpleDialogueShow == null)
        return;
      this.EventOnSimpleDialogueShow(alertType);
    }

    /// <summary>
    /// Currency values travel as long and are forwarded without change or checking.
    /// </summary>
    public void onUpdateStarsCurrency(long totalStars)
    {
      if (this.UpdateStarsCurrency == null)
        return;
      this.UpdateStarsCurrency(totalStars);
    }

    public void onUpdateGoldCurrency(long totalGold)
    {
      if (this.UpdateGoldCurrency == null)
        return;
      this.UpdateGoldCurrency(totalGold);
    }

    public void OnEventIncreaseEnergy(int remainingEnergyToBeFull)
    {
      if (this.EventIncreaseEnergy == null)
        return;
      this.EventIncreaseEnergy(remainingEnergyToBeFull);
    }

    public void onEventForcedTutorialClicked(int tutClicked)
    {
      if (this.EventForcedTutorialClicked == null)
        return;
      this.EventForcedTutorialClicked(tutClicked);
    }

    public void OnEventPlayCityNameAnim(string cityTitleText)
    {
      if (this.EventPlayCityNameAnim == null)
        return;
      this.EventPlayCityNameAnim(cityTitleText);
    }

    public void onUpdateRemainingMoves(int moveCount)
    {
      if (this.UpdateRemainingMoves == null)
        return;
      this.UpdateRemainingMoves(moveCount);
    }

    /// <summary>
    /// Each objectives method forwards the caller's list object itself, not a copy. A null list
    /// reaches handlers as null, since only the event is checked.
    /// </summary>
    public void onUpdateObjectives(List<GoalDetail> objectives)
    {
      if (this.UpdateObjectives == null)
        return;
      this.UpdateObjectives(objectives);
    }

    public void onInitializeObjectives(List<GoalDetail> objectives)
    {
      if (this.InitializeObjectives == null)
        return;
      this.InitializeObjectives(objectives);
    }

    public void onCollectibleObjectivesUpdate(List<GoalDetail> objectives)
    {
      if (this.CollectibleObjectivesUpdate == null)
        return;
      this.CollectibleObjectivesUpdate(objectives);
    }

    public void onCounterBlockerObjectivesUpdate(List<GoalDetail> objectives)
    {
      if (this.CounterBlockerObjectivesUpdate == null)
        return;
      this.CounterBlockerObjectivesUpdate(objectives);
    }

    /// <summary>
    /// Raises ChickenEggObjectiveUpdate, whose name differs from this method's.
    /// </summary>
    public void onChickenEggBlockerObjectivesUpdate(List<GoalDetail> objectives)
    {
      if (this.ChickenEggObjectiveUpdate == null)
        return;
      this.ChickenEggObjectiveUpdate(objectives);
    }

    /// <summary>
    /// Raises ItemObjectivesUpdate, singular Item, although this method's name is plural.
    /// </summary>
    public void onItemsObjectivesUpdate(List<GoalDetail> objectives)
    {
      if (this.ItemObjectivesUpdate == null)
        return;
      this.ItemObjectivesUpdate(objectives);
    }

    public void onStarsObjectivesUpdate(List<GoalDetail> objectives)
    {
      if (this.StarsObjectivesUpdate == null)
        return;
      this.StarsObjectivesUpdate(objectives);
    }

    public void onEventChopAnimationComplete()
    {
      if (this.EventChopAnimationComplete == null)
        return;
      this.EventChopAnimationComplete();
    }

    public void OnEventLanguageChange()
    {
      if (this.EventLanguageChange == null)
        return;
      this.EventLanguageChange();
    }

    /// <summary>
    /// Whatever bool the caller passes goes to each handler. Unlike the two raisers below, this one
    /// has no default, so every caller must supply it.
    /// </summary>
    public void onEventCompleateCameraMove(bool value)
    {
      if (this.EventCompleateCameraMove == null)
        return;
      this.EventCompleateCameraMove(value);
    }

    public void onEventTutorialDialogAnimationCompleted()
    {
      if (this.EventTutorialDialogAnimationCompleted == null)
        return;
      this.EventTutorialDialogAnimationCompleted();
    }

    public void onEventBackAnimationFinish()
    {
      if (this.EventBackAnimationFinish == null)
        return;
      this.EventBackAnimationFinish();
    }

    /// <summary>
    /// Unlike onEventCutSceneCompleate, this bool defaults to true, so a call with no argument
    /// sends true to handlers.
    /// </summary>
    public void onEventCompleateEnvtScene(bool isHideOverlay = true)
    {
      if (this.EventCompleateEnvtScene == null)
        return;
      this.EventCompleateEnvtScene(isHideOverlay);
    }

    /// <summary>
    /// Also defaults to true, so onEventRecipeHealthFilled() and onEventRecipeHealthFilled(true)
    /// reach handlers identically.
    /// </summary>
    public void onEventRecipeHealthFilled(bool isHideOverlay = true)
    {
      if (this.EventRecipeHealthFilled == null)
        return;
      this.EventRecipeHealthFilled(isHideOverlay);
    }

    public void onEventFinishRecipie()
    {
      if (this.EventFinishRecipie == null)
        return;
      this.EventFinishRecipie();
    }

    /// <summary>
    /// Handlers attached after this call do not hear it. Since no flag is stored, a late listener
    /// cannot learn from this class that the event already fired.
    /// </summary>
    public void onEventServerTimeReceived()
    {
      if (this.EventServerTimeReceived == null)
        return;
      this.EventServerTimeReceived();
    }

    public void onEventGoalBarFull()
    {
      if (this.EventGoalBarFull == null)
        return;
      this.EventGoalBarFull();
    }

    /// <summary>
    /// The float is forwarded unchanged; no clamping to any range happens here.
    /// </summary>
    public void onEventSmokeChange(float newAlphaValue)
    {
      if (this.EventSmokeChange == null)
        return;
      this.EventSmokeChange(newAlphaValue);
    }

    public void onEventReduceEnergySuccess()
    {
      if (this.EventReduceEnergySuccess == null)
        return;
      this.EventReduceEnergySuccess();
    }

    public void OnSpecialEventSetEnergyText(string textValue)
    {
      if (this.SpecialEventSetEnergyText == null)
        return;
      this.SpecialEventSetEnergyText(textValue);
    }

    public void OnSpecialEventSetEnergyTimerText(string textValue)
    {
      if (this.SpecialEventSetEnergyTimerText == null)
        return;
      this.SpecialEventSetEnergyTimerText(textValue);
    }

    public void OnSpecialEventReduceEnergySuccess()
    {
      if (this.SpecialEventReduceEnergySuccess == null)
        return;
      this.SpecialEventReduceEnergySuccess();
    }

    public void OnSpecialEventTimerText(string textValue)
    {
      if (this.SpecialEventTimerText == null)
        return;
      this.SpecialEventTimerText(textValue);
    }

    public void OnSpecialEventTimerTextWithDHM(string textValue)
    {
      if (this.SpecialEventTimerTextWithDHM == null)
        return;
      this.SpecialEventTimerTextWithDHM(textValue);
    }

    public void OnSubscriptionTimerFull(string textValue)
    {
      if (this.SubscriptionTimerFull == null)
        return;
      this.SubscriptionTimerFull(textValue);
    }

    public void OnSubscriptionFreeTrialTimerLevelMap(string textValue)
    {
      if (this.SubscriptionFreeTrialTimerLevelMap == null)
        return;
      this.SubscriptionFreeTrialTimerLevelMap(textValue);
    }

    public void OnEventCompletedForSpecialEventTimer()
    {
      if (this.EventCompletedForSpecialEventTimer == null)
        return;
      this.EventCompletedForSpecialEventTimer();
    }

    public void OnEventServerTimeUpdated()
    {
      if (this.EventServerTimeUpdated == null)
        return;
      this.EventServerTimeUpdated();
    }

    /// <summary>
    /// Raising twice calls each handler twice. Nothing here records that the event already fired,
    /// so handlers that must act only once need their own guard.
    /// </summary>
    public void OnEventInappInitialized()
    {
      if (this.EventInappInitialized == null)
        return;
      this.EventInappInitialized();
    }

    public void OnEventSubscriptionActivated(bool activeState)
    {
      if (this.EventSubscriptionActivated == null)
        return;
      this.EventSubscriptionActivated(activeState);
    }

    public void OnEventSubscriptionInitialized()
    {
      if (this.EventSubscriptionInitialized == null)
        return;
      this.EventSubscriptionInitialized();
    }

    public void OnSubscriptionFreeTrialTimerFinished()
    {
      if (this.SubscriptionFreeTrialTimerFinished == null)
        return;
      this.SubscriptionFreeTrialTimerFinished();
    }

    public void OnSubscriptionInfoUIEnable(bool activeState)
    {
      if (this.SubscriptionInfoUIEnable == null)
        return;
      this.SubscriptionInfoUIEnable(activeState);
    }

    public void OnEventFacebookLogin(bool loginStatus)
    {
      if (this.EventFacebookLogin == null)
        return;
      this.EventFacebookLogin(loginStatus);
    }

    /// <summary>
    /// Enum values pass through without validation, so a value outside the declared members would
    /// reach handlers as is.
    /// </summary>
    public void OnEventItemCollected(Almevia.IngredientsType InType)
    {
      if (this.EventItemCollected == null)
        return;
      this.EventItemCollected(InType);
    }

    public void OnEventBlockerItemCollected(Almevia.IngredientBlockers InType)
    {
      if (this.EventBlockerItemCollected == null)
        return;
      this.EventBlockerItemCollected(InType);
    }

    /// <summary>
    /// When inBlocker is omitted, handlers receive IngredientBlockers.eNone along with the
    /// collectible, and both values are delivered in one call.
    /// </summary>
    public void OnEventCollectibleItemCollected(
      Almevia.Collectibles InType,
      Almevia.IngredientBlockers inBlocker = Almevia.IngredientBlockers.eNone)
    {
      if (this.EventCollectibleItemCollected == null)
        return;
      this.EventCollectibleItemCollected(InType, inBlocker);
    }

    public void OnEventUnlimitedHeartActivated()
    {
      if (this.EventUnlimitedHeartActivated == null)
        return;
      this.EventUnlimitedHeartActivated();
    }

    /// <summary>
    /// Raises the only event typed GameEvntCompleteAction, so handlers attached to GameEvent events
    /// are not called here even if they are the same method.
    /// </summary>
    public void OnGameEventCompletedAction()
    {
      if (this.GameEventCompletedAction == null)
        return;
      this.GameEventCompletedAction();
    }

    /// <summary>
    /// Removing a handler with -= that was never added leaves the list unchanged. When the last
    /// handler is removed, the field returns to null and this method returns early like the others.
    /// </summary>
    public void OnIntraTournamentTimerUpdate(string textVal)
    {
      if (this.IntraTournamentTimerUpdate == null)
        return;
      this.IntraTournamentTimerUpdate(textVal);
    }

    /// <summary>
    /// The bool is passed straight through; this raiser has no default, so the caller always
    /// decides the value.
    /// </summary>
    public void OnEventTournamentButtonShow(bool val)
    {
      if (this.EventTournamentButtonShow == null)
        return;
      this.EventTournamentButtonShow(val);
    }

    /// <summary>
    /// Handlers run synchronously on the caller's thread before this method returns. Any work they
    /// do, such as updating UI, happens inside this call.
    /// </summary>
    public void OnIntraTournamentInfoUpdate()
    {
      if (this.IntraTournamentInfoUpdate == null)
        return;
      this.IntraTournamentInfoUpdate();
    }
}
