/*
 * A countdown for one player, measured against the wall clock from the moment Play was called.
 * SetTime sets the length, Play starts it, Update recomputes the remaining time from the elapsed
 * seconds, and Pause or Stop fold the remaining time back into the length so that a later Play
 * resumes from there. A second remaining figure for the server adds the static ServerTimerDelay,
 * and SyncFromServer replaces the local values with a server message. Init must run before
 * RemainTimeOnServer or ToString, which both read the player.
 */
using System;

using NetMessageCommon;

namespace GameLogic
{
    /// <summary>
    /// 倒计时管理器
    /// </summary>
    public class CountdownTimer
    {
        #region 静态变量
        /// <summary>
        /// Static, so one value applies to every timer; it is added to the length to give the
        /// server-side remaining time.
        /// </summary>
        static double m_serverTimerDelay;
        #endregion
        #region 成员变量
        /// <summary>
        /// 设计倒计时长度
        /// </summary>
        double m_timeSetting;

        /// <summary>
        /// 剩余时间
        /// </summary>
        double m_remainTime;

        /// <summary>
        /// 开始计时的时间
        /// </summary>
        DateTime m_startTime;

        /// <summary>
        /// 服务器端剩余时间
        /// </summary>
        double m_remainTimeOnServer;


        /// <summary>
        /// 是否正在计时
        /// </summary>
        bool m_isRunning;

        /// <summary>
        /// 播放计数器 目前用于发送提醒消息
        /// </summary>
        int m_playCounter;
        /// <summary>
        /// 拥有此定时器的玩家
        /// </summary>
        Player m_player;
        #endregion
        #region 公共属性定义

        public double ServerTimerDelay
        {
            get
            {
                return m_serverTimerDelay;
            }
        }
        /// <summary>
        /// 设计倒计时长度
        /// </summary>
        public double TimeSetting
        {
            get
            {
                return m_timeSetting;
            }
        }

        /// <summary>
        /// 剩余时间
        /// </summary>
        public double RemainTime
        {
            get
            {
                return m_remainTime;
            }
        }

        /// <summary>
        /// 开始计时的时间
        /// </summary>
        public DateTime StartTime
        {
            get
            {
                return m_startTime;
            }
        }

        /// <summary>
        /// 服务器端剩余时间
        /// </summary>
        public double RemainTimeOnServer
        {
            get
            {
                // For an offline player the server time reads as 0, whatever the stored value is.
                if (this.Player.Online)
                    return m_remainTimeOnServer;
                else
                    return 0;
            }
        }

        /// <summary>
        /// 是否正在计时
        /// </summary>
        public bool IsRunning
        {
            get
            {
                return m_isRunning;
            }
        }

        /// <summary>
        /// 播放计数器 目前用于发送提醒消息 和 判断是否是第一次点开
        /// </summary>
        public int PlayCounter
        {
            get
            {
                return m_playCounter;
            }
        }
        private Player Player
        {
            get
            {
                return m_player;
            }
        }

        #endregion

        #region 公共虚方法定义

        public void Init(Player player)
        {
            m_player = player;
        }

        /// <summary>
        /// Resets both remaining values to the full length but neither starts nor stops the timer;
        /// a Play has to follow.
        /// </summary>
        public void SetTime(double seconds)
        {
            m_timeSetting = seconds;
            m_remainTime = TimeSetting;
            m_remainTimeOnServer = TimeSetting + ServerTimerDelay;

            if (this.Player != null)
            {
                LogUtilServer.All.Debug("CountdownTimer.SetTime seatIndex = " + this.Player.SeatIndex + " seconds = " + seconds);
            }
        }

        /// <summary>
        /// Each Play restarts the clock from now against the current m_timeSetting and counts one
        /// more play; SyncFromServer replaces this counter with the server's value.
        /// </summary>
        public void Play()
        {
            m_startTime = TimeUtil.NowDateTime();
            m_isRunning = true;
            m_playCounter++;

            if (this.Player != null)
            {
                LogUtilServer.All.Debug("CountdownTimer.Play seatIndex = " + this.Player.SeatIndex);
            }
        }

        /// <summary>
        /// The remaining time saved is the one from the last Update, so time passed since that call
        /// is not subtracted. Example: SetTime(30), Play, and an Update after 12 s give 18; Pause
        /// makes the length 18, and the next Play counts down from 18.
        /// </summary>
        public void Pause()
        {
            m_isRunning = false;
            m_timeSetting = m_remainTime;

            if (this.Player != null)
            {
                LogUtilServer.All.Debug("CountdownTimer.Pause seatIndex = " + this.Player.SeatIndex);
            }
        }

        /// <summary>
        /// Does the same as Pause, so a stopped timer also resumes from its remaining time on the
        /// next Play.
        /// </summary>
        public void Stop()
        {
            m_isRunning = false;
            m_timeSetting = m_remainTime;

            if (this.Player != null)
            {
                LogUtilServer.All.Debug("CountdownTimer.Stop seatIndex = " + this.Player.SeatIndex);
            }
        }

        /// <summary>
        /// Remaining time is computed as now minus StartTime, not built up from step to step, and
        /// is floored at 0; nothing changes while the timer is not running.
        /// </summary>
        public void Update(double deltaTime)
        {
            if (IsRunning)
            {
                DateTime now = TimeUtil.NowDateTime();
                TimeSpan span = now - StartTime;
                if (span.TotalSeconds >= m_timeSetting)
                {
                    m_remainTime = 0;
                }
                else
                {
                    m_remainTime = m_timeSetting - span.TotalSeconds;
                }


                // The server figure runs ServerTimerDelay longer and reaches 0 that much later.
                if (span.TotalSeconds >= m_timeSetting + ServerTimerDelay)
                {
                    m_remainTimeOnServer = 0;
                }
                else
                {
                    m_remainTimeOnServer = m_timeSetting + ServerTimerDelay - span.TotalSeconds;
                }
            }
        }
     

        public override string ToString()
        {
            return string.Format("[CountdownTimer: SeatIndex = {0},IsRunning = {1},TimeSetting = {2},RemainTime = {3},StartTime = {4},RemainTimeOnServer = {5}, PlayerOnline = {6}", this.Player.SeatIndex, IsRunning, TimeSetting, RemainTime, StartTime, RemainTimeOnServer, this.Player.Online);
        }

        /// <summary>
        /// 以服务器为准
        /// </summary>
        /// <param name="msg"></param>
        public void SyncFromServer(NetMessageCommon.GCSyncCountdownTime msg)
        {
            m_timeSetting = msg.timeSetting;
            m_remainTime = msg.remainTime;

            // Moves the start back by the elapsed part, which is the setting minus the remaining
            // time. With 30 and 18, the start becomes 12 seconds ago, so the next Update yields 18
            // again.
            m_startTime = TimeUtil.Double2DateTime(TimeUtil.Now() + this.RemainTime - this.TimeSetting);

            m_playCounter = msg.playCounter;

            // The server-side remaining time keeps its old value until a later Update recomputes
            // it.
            m_isRunning = msg.isRunning;
        }
        #endregion
    }
}
