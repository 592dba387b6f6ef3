/*
 * Looks up card slot templates from the locally loaded CardSlot_CardSlot table, either by player
 * grade or by grade step within one slot. Every method scans the full element list, so results
 * depend on the table's stored order.
 */
using LocalModels.Bean;
using LocalModels;

namespace GameService.ClientServerCommon.TemplateUtil
{
    public class CardSlotTemplateUtil
    {   
        /// <summary>
        /// Scans in table order and keeps the last template for this slot whose PlayerGradeMin is
        /// at most playerGrade, stopping at the first one above it, so a slot's rows must be sorted
        /// by ascending PlayerGradeMin. With mins 1, 10, 20 and grade 15 the result is the min-10
        /// row.
        /// </summary>
        public static CardSlot_CardSlot GetCardSlotTemplateByPlayerGrade(int playerGrade, int slotIndex)
        {
            CardSlot_CardSlot resultTemplate = null;
            var allCardSlot = LocalModelManager.Instance.GetCardSlot_CardSlotModelInstance().GetAllElements();
            foreach (CardSlot_CardSlot template in allCardSlot)
            {
                if (template.SlotIndex != slotIndex)
                    continue;

                // The slot's first row is the fallback, so a grade below every min still gets that
                // row; null comes back only when the slot index has no rows.
                if (resultTemplate == null)
                    resultTemplate = template;

                if (playerGrade >= template.PlayerGradeMin)
                {
                    resultTemplate = template;
                }
                else
                {
                    break;
                }
            }
            if (resultTemplate == null)
            {
                LogUtilServer.All.Error("Didn't find CardSlot_CardSlot for playerGrade = " + playerGrade);
            }
            return resultTemplate;
        }

        public static CardSlot_CardSlot GetNextCardSlotTemplate(int curTemplateId, int slotIndex)
        {
            // An invalid current id means no template yet, so the next one is grade 0 of the slot.
            if (curTemplateId == ConstantUtil.IntInvalid)
            {
                return GetCardSlotTemplate(slotIndex, 0);
            }
            else
            {
                CardSlot_CardSlot curTemplate = LocalModelManager.Instance.GetCardSlot_CardSlotModelInstance().GetElementById(curTemplateId);
                var elements = LocalModelManager.Instance.GetCardSlot_CardSlotModelInstance().GetAllElements();
                // Same slot, one grade higher than the current template; null when the current
                // grade is the highest.
                var result = elements.Find(p => p.SlotIndex == slotIndex && p.Grade == curTemplate.Grade + 1);
                return result;
            }
        }

        public static CardSlot_CardSlot GetCardSlotTemplate(int slotIndex, int grade)
        {
            var elements = LocalModelManager.Instance.GetCardSlot_CardSlotModelInstance().GetAllElements();
            var result = elements.Find(p => p.SlotIndex == slotIndex && p.Grade == grade);
            return result;
        }



    }
}
