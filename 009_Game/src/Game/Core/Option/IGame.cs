using Game.Core.Entity;
using System.Collections.Generic;
using Evrenor.ClassLib;

namespace Game.Core.Option
{
    /// <summary>
    /// 游戏灯效联动
    /// </summary>
    public interface IGame
    {
        void GameStart();

        JsonResult GetEventList();

        JsonResult GameStatus();

        JsonResult GameSwitchSet(bool gameSwitch);

        JsonResult LightDataRefush(List<LightInfo> lightData);

        void GameRun(string eventName, bool isStart = false);

        List<LightInfo> DefaultLights();

        JsonResult GetBrightness();

        JsonResult SetBrightness(int iValue);

        JsonResult EqumentCancel();

        void PullOutPlugTest(bool bInit = false);
    }
}
