/*
 * Exception type for game-logic failures; both constructors only forward to Exception.
 */
using System;

namespace GameLogic
{
    /// <summary>
    /// 游戏逻辑抛出的异常，捕获后，会做一些specific的事情。
    /// </summary>
    public class GameLogicException:Exception
    {
        public GameLogicException()
        {

        }

        public GameLogicException(string message) : base(message)
        {

        }
    }
}
