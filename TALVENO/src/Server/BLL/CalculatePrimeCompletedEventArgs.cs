using System;
using System.ComponentModel;
using System.Xml.Serialization;

/// <summary>
/// 迄今为止计算结果类模块
/// </summary>
namespace TALVENO.Server.BLL
{
	/// <summary>
	/// 计算结果类
	/// </summary>
	public class CalculatePrimeCompletedEventArgs :AsyncCompletedEventArgs
	{
		/// <summary>
		/// 空格迄今calculateprime教派类的默认构造函数。
		/// </summary>
		/// <param name="e"></param>
		/// <param name="canceled"></param>
		/// <param name="state"></param>
		public CalculatePrimeCompletedEventArgs( Exception e, bool canceled, object state)
			: base(e, canceled, state)
		{
		}
	}
}
