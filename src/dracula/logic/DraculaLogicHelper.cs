using System.Collections.Generic;
using ni.game.based;
using ni.game.logic;
using ni.game.logic.actions;
using ni.game.logic.features;
using ni.manuscript;
using ni.utils;
using ni.utils.calc;
using ni.utils.math;
using ni.utils.str;
using TweenTools;
using Entity = d.Entity;

namespace dracula.logic
{
    /// <summary>
    /// Логика игры
    /// </summary>
    static public class DraculaLogicHelper
    {
        /// <summary>
        /// Позволяет получить первую переменную из действий по изменению переменных заданной фичи описателя объекта
        /// </summary>
        /// <param name="gameObjectDescriptor"></param>
        /// <param name="feature"></param>
        /// <param name="varName"></param>
        /// <returns></returns>
        public static CalcVarBase getFirstChangedVariable(GameObjectDescriptor gameObjectDescriptor, Str feature, Str varName = null)
        {
            // Returns null when the descriptor has no such feature.
            FeatureBase featureBase = gameObjectDescriptor.getFeature(feature);
            if (featureBase != null)
            {
                return getFirstChangedVariable(featureBase.getActionsByType(SystemStrings.str_changeVariables), varName);
            }
            return null;
        }

        /// <summary>
        /// Возвращает кол-во звезд за уровень по времени его прохождения
        /// </summary>
        /// <param name="levelTime"></param>
        /// <param name="levelObject"></param>
        /// <returns></returns>
        public static int getLevelStarsAmount(int levelTime, LevelObject levelObject)
        {
            int stars = 0;
            // Comparisons are strict: a time equal to a threshold falls to the next lower tier,
            // and slower than the 1-star time gives 0.
            if (levelTime < levelObject.getLevel3StarsTime())
            {
                stars = 3;
            }
            else if (levelTime < levelObject.getLevel2StarsTime())
            {
                stars = 2;
            }
            else if (levelTime < levelObject.getLevel1StarsTime())
            {
                stars = 1;
            }
            return stars;
        }

        /// <summary>
        /// Позволяет получить первую переменную с учетом фильтра по названию переменной (если оно задано) из действий по выполнению калькуляций переменных
        /// </summary>
        /// <param name="actions"></param>
        /// <param name="varName"></param>
        /// <returns></returns>
        public static CalcVarBase getFirstChangedVariable(List<ActionBase> actions, Str varName = null)
        {
            if (actions != null)
            {
                for (int i = 0; i < actions.Count; i++)
                {
                    if (actions[i].getType() == SystemStrings.str_changeVariables)
                    {
                        // The type string is used as proof of the class; the cast result is used
                        // without a null check.
                        ChangeVariablesAction changeVarAction = actions[i] as ChangeVariablesAction;

                        List<CalcVarBase> vars = changeVarAction.getVariables();
                        for (int j = 0; j < vars.Count; j++)
                        {
                            var variable = vars[j];
                            // With no name filter, the first variable of the first
                            // change-variables action is returned.
                            if (varName == null || variable.getName() == varName)
                            {
                                return variable;
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Сколько товаров закуплено - по первой изменяемой переменной при возвращении на базу
        /// </summary>
        public static int getPurchasedGoodsQuantity(ActorWorkFeature actorWorkFeature)
        {
            if (actorWorkFeature != null)
            {
                var feature = actorWorkFeature.getReturnedToBaseFeature();
                if (feature != null)
                {
                    var calcVarBase = getFirstChangedVariable(feature.getActionsByType(SystemStrings.str_changeVariables));
                    if (calcVarBase != null)
                    {
                        // Zero means no actor feature, no returned-to-base feature or no changed
                        // variable.
                        return TypeConvert.asInt(calcVarBase.getValue());
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Возвращает кол-во работников в здании
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public static int getWorkersAmountInBuilding(Entity entity)
        {
            // The blackboard value is unboxed directly to int, so it must be stored as an int.
            return (int)EntityUtils.getObjectFromBlackboard(entity, DraculaStrings.str_arrivedActorsCount);
        }

        /// <summary>
        /// Получает уровень улучшения из роли объекта
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public static int getUpgradeLevel(Entity entity)
        {
            var gameObjectDescriptor = EntityUtils.getGameObjectDescriptor(entity);

            // Only building roles carry an upgrade level; everything else reports 0.
            if (gameObjectDescriptor != null && gameObjectDescriptor.getRoleType() == DraculaStrings.str_building)
            {
                return getUpgradeLevel(gameObjectDescriptor.getRole());
            }

            return 0;
        }

        /// <summary>
        /// Получает уровень улучшения из роли объекта (типа gril_home_1)
        /// Если этой цифры нет, то уровень = 0
        /// </summary>
        /// <param name="role"></param>
        public static int getUpgradeLevel(Str role)
        {
            // Checks run from 1 upward, so a role matching several levels, such as "x_1_y_2",
            // reports the lowest.
            if (role.String.EndsWith("_1") || role.String.Contains("_1_"))
            {
                return 1;
            }
            else if (role.String.EndsWith("_2") || role.String.Contains("_2_"))
            {
                return 2;
            }
            else if (role.String.EndsWith("_3") || role.String.Contains("_3_"))
            {
                return 3;
            }
            return 0;
        }

        /// <summary>
        /// Проверяет, куплена ли вещь в магазине
        /// </summary>
        /// <param name="itemNum"></param>
        /// <returns></returns>
        public static bool isShopItemPurchased(int itemNum)
        {
            // Shop, evidence, criminal tag and coin keys are prefixed with the current player, so
            // progress is kept per player.
            return AppInfo.db.hasFlag(AppInfo.getCurrentPlayer()?.ToString() + "_SHOP_ITEM_PURCHASED_" + itemNum.ToString());
        }

        /// <summary>
        /// Используется для задания типа анимации движение Идл0-Идл1-Work5
        /// </summary>
        private static Str[] myWorkerIdleSequences = {SystemStrings.str_idle0, SystemStrings.str_idle1, Str.create("work5") };

        /// <summary>
        /// Случайное движение при Идл
        /// </summary>
        public static Str getRandomIdleSequence(Entity entity)
        {
            if (EntityUtils.getRole(entity) == SystemStrings.str_worker)
            {
                // Picks one of three sequences, assuming randomNormal includes both bounds.
                return myWorkerIdleSequences[NIMathUtils.randomNormal(0, 2)];
            }
            else
            {
                // Non-workers get null.
                return null;
            }
        }

        /// <summary>
        /// Возвращает значение переменной улики - нужно для смены вкладки при клике по одной из улик
        /// </summary>
        /// <param name="evidenceIndex"></param>
        /// <returns></returns>
        public static int getEvidenceVariableValue(int evidenceIndex)
        {
            return AppInfo.calculation.getVariableValueAsInt(Str.create("evidence" + evidenceIndex.ToString())); 
        }

        /// <summary>
        /// Проверяет, была ли найдена улика
        /// </summary>
        /// <param name="evidenceIndexString"></param>
        /// <returns></returns>
        public static bool isEvidenceFound(string evidenceIndexString)
        {
            return AppInfo.db.getBool(AppInfo.getCurrentPlayer()?.ToString() + "_EVIDENCE_FOUND_" + evidenceIndexString, false);
        }

        /// <summary>
        /// Возвращает значение переменной метки преступника
        /// </summary>
        /// <param name="criminalTagIndex"></param>
        /// <returns></returns>
        public static int getCriminalTagVariableValue(int criminalTagIndex)
        {
            return AppInfo.calculation.getVariableValueAsInt(Str.create("criminalTag" + criminalTagIndex.ToString()));
        }

        /// <summary>
        /// Проверяет, была ли найдена метка преступника
        /// </summary>
        /// <param name="criminalTagIndex"></param>
        /// <returns></returns>
        public static bool isCriminalTagFound(int criminalTagIndex)
        {
            return AppInfo.db.getBool(AppInfo.getCurrentPlayer()?.ToString() + "_CRIMINAL_TAG_FOUND_" + criminalTagIndex.ToString(), false);
        }

        /// <summary>
        /// Проверяет, была ли показана метка преступника
        /// </summary>
        /// <param name="criminalTagIndex"></param>
        /// <returns></returns>
        public static bool isCriminalTagWasShown(int criminalTagIndex)
        {
            return AppInfo.db.getBool(AppInfo.getCurrentPlayer()?.ToString() + "_CRIMINAL_TAG_SHOWN_" + criminalTagIndex.ToString(), false);
        }

        /// <summary>
        /// Помечает, что метка преступника была показана
        /// </summary>
        /// <param name="criminalTagIndex"></param>
        public static void setCriminalTagShown(int criminalTagIndex)
        {
            AppInfo.db.setBool(AppInfo.getCurrentPlayer()?.ToString() + "_CRIMINAL_TAG_SHOWN_" + criminalTagIndex.ToString(), true);
        }

        /// <summary>
        /// Устанавливает текст с кол-вом монет
        /// </summary>
        public static void setTotalCoinsText(ni.game.based.text.TextObjectTMP textObject)
        {
            if (textObject != null)
            {
                // Coins are read through the player-prefixed shop points key.
                int totalCoins = AppInfo.db.getInt(AppInfo.getCurrentPlayer()?.ToString() + "_SHOP_POINTS");
                textObject.setTextAsIs(StringUtils.formatInt(totalCoins));
            }
        }
    }
}
