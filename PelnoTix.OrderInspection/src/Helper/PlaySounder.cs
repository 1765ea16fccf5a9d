using System;
using System.IO;
using System.Media;
using TALVENO.Localhost.BLL.Helper;

namespace PelnoTix.Helper
{
    /// <summary>
    /// 提示音类别
    /// </summary>
    public enum PlaySoundType
    {
        找到快递单,
        单品通过,
        单品未通过,
        验货完成
    }

    /// <summary>
    /// 播放提示音:自定义提示音(CustomSoundForm 设置的 wav 文件)优先,否则播放系统声音;没有声卡时不播放(见 WFPPublic.Audio.HasDevice)
    /// </summary>
    public class PlaySounder
    {
        public void PlaySoundBySoundType(PlaySoundType type, bool iswait)
        {
            if (!WFPPublic.Audio.HasDevice) return;
            string file = new XMLHelper().G_GetXml(config.PathConfig1, "自定义提示音", type.ToString(), "");
            if (!string.IsNullOrEmpty(file) && File.Exists(file))
            {
                PlaySoundByFileName(file, iswait);
                return;
            }
            try
            {
                if (type == PlaySoundType.单品未通过)
                    SystemSounds.Hand.Play();
                else
                    SystemSounds.Asterisk.Play();
            }
            catch
            {
            }
        }

        public void PlaySoundByFileName(string fileName, bool iswait)
        {
            if (!WFPPublic.Audio.HasDevice) return;
            try
            {
                SoundPlayer player = new SoundPlayer(fileName);
                if (iswait)
                    player.PlaySync();
                else
                    player.Play();
            }
            catch (Exception)
            {
                // 没有声卡或文件无法播放时不影响验货
            }
        }
    }
}
