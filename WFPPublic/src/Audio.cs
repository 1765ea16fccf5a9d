using System;
using System.Media;

namespace WFPPublic
{
    /// <summary>
    /// 提示音
    /// </summary>
    public static class Audio
    {
        private static readonly SystemSound[] m_Sounds = new SystemSound[]
        {
            SystemSounds.Beep, SystemSounds.Asterisk, SystemSounds.Exclamation, SystemSounds.Hand, SystemSounds.Question
        };

        /// <summary>
        /// 是否有声卡。Mono 找不到声卡时换用静音设备,而它的播放循环永不结束:每次播放都占住一个线程池线程
        /// 和一个 CPU(PlaySync 则卡死调用方),所以此时不播放。
        /// </summary>
        public static readonly bool HasDevice = CheckDevice();

        private static bool CheckDevice()
        {
            Type device = typeof(SoundPlayer).Assembly.GetType("Mono.Audio.AudioDevice");
            if (device == null) return true;
            object dev = device.GetMethod("CreateDevice").Invoke(null, new object[] { null });
            if (dev is IDisposable) ((IDisposable)dev).Dispose();
            return dev.GetType() != device;
        }

        /// <summary>
        /// 蜂鸣
        /// </summary>
        /// <param name="frequency">频率(Hz)</param>
        /// <param name="duration">时长(毫秒)</param>
        public static void Beep(int frequency, int duration)
        {
            try
            {
                Console.Beep(frequency, duration);
            }
            catch (Exception ex)
            {
                RunLog.WriteLog("蜂鸣失败：" + ex.Message);
            }
        }

        /// <summary>
        /// 播放系统声音:0 默认, 1 星号, 2 感叹号, 3 错误, 4 询问;其他值不发声
        /// </summary>
        public static void PlaySysSound(int index)
        {
            if (HasDevice && index >= 0 && index < m_Sounds.Length)
            {
                m_Sounds[index].Play();
            }
        }

        /// <summary>
        /// 播放声音文件(.wav;相对路径从程序目录起)
        /// </summary>
        public static void PlayVoiSound(string file)
        {
            if (!HasDevice) return;
            try
            {
                string path = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);
                new SoundPlayer(path).Play();
            }
            catch (Exception ex)
            {
                RunLog.WriteLog("播放声音失败：" + file + " " + ex.Message);
            }
        }
    }
}
