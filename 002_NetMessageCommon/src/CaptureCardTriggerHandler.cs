/*
 * Guide trigger handler keyed on the local player's capture area: a row matches when that area
 * holds a card, the round and current player seat equal the row's, and the first captured card's
 * TemplateId equals the row's CardId.
 */
using System.Collections.Generic;
using GameLogic;
using LocalModels.Bean;
using NetMessageCommon;

public class CaptureCardTriggerHandler : ITriggerHandler
{
    public bool OnConditionCheck(Trigger_Trigger triggerTemplate)
    {
        // Reads the self player's cards at CardPositionType.Capture, not the current player's, so
        // the seat check below and this list can refer to different players.
        List<Card> cardList = GameUtil.getGameDataModule().getSelf().GetCardsList(CardPositionType.Capture);
        // Return early on an empty list so cardList[0] below is safe to read.
        if (cardList.Count == 0)
        {
            return false;
        }
        if (GameUtil.getGameDataModule().Game.RoundNumber != triggerTemplate.RoundNumber || GameUtil.getGameDataModule().Game.CurPlayerIndex != triggerTemplate.CurPlayerSeatIndex)
        {
            return false;
        }
        return cardList[0].TemplateId == triggerTemplate.CardId;
    }

    public void OnTrigger(Trigger_Trigger triggerTemplate)
    {
        Singleton<GuideHandlerManager>.getSingleton().Start(triggerTemplate.GuideId);
    }
}
