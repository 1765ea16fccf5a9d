using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Threading;
using TALVENO.Server.DAL;

namespace TALVENO.Server.BLL
{
	///<summary>
	/// 实现异步业务操作的公共框架。
	///</summary>
	[DesignerCategory("code")]
	public class AsynchronousServerBLL : System.ComponentModel.Component
	{
		public delegate void WorkerEventHandler(AsyncOperation asyncOp);
		public delegate void ProgressChangedEventHandler(ProgressChangedEventArgs e);
		public delegate void CalculatePrimeCompletedEventHandler(object sender,
			CalculatePrimeCompletedEventArgs e);

		private ProgressChangedEventHandler ProgressChangedEvent;
		private CalculatePrimeCompletedEventHandler CalculatePrimeCompletedEvent;

		public SendOrPostCallback onProgressReportDelegate;
		public SendOrPostCallback onCompletedDelegate;

		protected virtual void InitializeDelegates()
		{
			onProgressReportDelegate = new SendOrPostCallback(ReportProgress);
			onCompletedDelegate = new SendOrPostCallback(CalculateCompleted);
		}

		//固化对象集合，完成油ID标识的异步业务操作的长期运行对象。
		public HybridDictionary userStateToLifetime = new HybridDictionary();

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Designer constructor. The container takes ownership and disposes this component with
		/// itself; a null container throws on Add.
		/// </summary>
		public AsynchronousServerBLL(System.ComponentModel.IContainer container)
		{
			/// <summary>
			/// Required for Windows.Forms Class Composition Designer support
			/// </summary>
			container.Add(this);
			InitializeComponent();

			// Delegates are created after InitializeComponent here but before it in the
			// parameterless constructor. Neither depends on the other, so the order does not
			// matter.
			InitializeDelegates();
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}

		public AsynchronousServerBLL()
		{
			InitializeDelegates();

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		// If an operation has completed, remove the task from the
		// userStateToLifetime collection, and raise the CalculatePrimeCompleted  
		// event. The operationState parameter is the AsyncOperation object  
		// for the task (whether it has completed, failed, or been cancelled). 
		private void CalculateCompleted(object operationState)
		{
			//从异步向早操作状态的传递状态对象
			CalculatePrimeCompletedEventArgs e =
				operationState as CalculatePrimeCompletedEventArgs;

			OnCalculatePrimeCompleted(e);
		}

		//包括另一个线程的状态信息:CalculatePriorCompletedEventArgs的ProgressChanged 
		private void ReportProgress(object state)
		{
			// Raise a SampleEvent event, passing the state object containing event data 
			ProgressChangedEventArgs e = state as ProgressChangedEventArgs;

			OnProgressChanged(e);
		}

		/// <summary>
		/// 事件触发函数
		/// </summary>
		/// <param name="e"></param>
		protected void OnCalculatePrimeCompleted(CalculatePrimeCompletedEventArgs e)
		{
			if (CalculatePrimeCompletedEvent != null)
			{
				CalculatePrimeCompletedEvent(this, e);
			}
		}

		protected void OnProgressChanged(ProgressChangedEventArgs e)
		{
			if (ProgressChangedEvent != null)
			{
				ProgressChangedEvent(e);
			}
		}

		/// <summary>
		/// 已取消操作Task列表检查
		/// </summary>
		/// <param name="taskId"></param>
		/// <returns></returns>
		public bool TaskCanceled(object taskId)
		{
			// A task counts as cancelled once its ID is gone from userStateToLifetime, either from
			// CancelAsync or after normal completion. An ID that was never registered also reads
			// as cancelled. The read takes no lock.
			return (userStateToLifetime[taskId] == null);
		}

		/// <summary>
		/// work线程：默认方式，执行不依赖于执行过程的完成情况。
		/// </summary>
		/// <param name="asyncOp"></param>
		[SuppressMessage("Microsoft.Design", "CA1062:在外部可见方法中验证参数。", MessageId = "0", Justification = "实现业务子类继承imp")]
		public virtual void CalculateWorker(AsyncOperation asyncOp)
		{
			Exception e = null;

			// Check that the task is still active  
			// The operation may have been canceled before 
			// the thread was scheduled. 
            if (!TaskCanceled(asyncOp.UserSuppliedState))
            {
				try
                {
                        // Subclass work runs on a thread-pool thread, so it must not touch UI
                        // objects directly. It should poll TaskCanceled to stop early, since
                        // cancellation only removes the ID.
                        execution(asyncOp);
				}
				catch (Exception ex)
				{
					// Any exception is kept and delivered through the completed event's Error
					// instead of being thrown on the worker thread.
					e = ex;
				}
			}
			// Runs even when the task was cancelled or execution threw, but an exception thrown
			// here itself escapes before completion is posted.
			execover();
			//完成所有检查
			this.CompletionMethod(e, TaskCanceled(asyncOp.UserSuppliedState), asyncOp);
		}

		[SuppressMessage("Microsoft.Design", "CA1062:在外部可见方法中验证参数。", MessageId = "0", Justification = "实现业务子类继承imp")]
		public virtual void execution(AsyncOperation asyncOp)
		{

		}

		public virtual void execover()
		{

        }

        //END: 完成事件Task列表记录
        //UI-可见线程：回调界面
		private void CompletionMethod(
			Exception exception,
			bool canceled,
			AsyncOperation asyncOp)
		{
			// A cancelled task's entry was already removed by CancelAsync, so only completed tasks
			// are removed here.
			if (!canceled)
			{
				lock (userStateToLifetime.SyncRoot)
				{
					userStateToLifetime.Remove(asyncOp.UserSuppliedState);
				}
			}
            //echo message
			CalculatePrimeCompletedEventArgs e = new CalculatePrimeCompletedEventArgs(
				exception,
				canceled,
				asyncOp.UserSuppliedState);
			// PostOperationCompleted marshals to the SynchronizationContext captured in
			// CalculatePrimeAsync, for example the UI thread. It also ends the AsyncOperation, so
			// no further posts may follow on it.
			asyncOp.PostOperationCompleted(onCompletedDelegate, e);
		}

		[SuppressMessage("Microsoft.Design", "CA1031:不捕获一般异常类型。", Justification = "失败时返回无限期数字。")]
		public virtual void CalculatePrimeAsync(object taskId)
		{
			// Call this on the thread that should receive events, because the current
			// SynchronizationContext is captured here.
			AsyncOperation asyncOp = AsyncOperationManager.CreateOperation(taskId);

			//执行锁定
			lock(userStateToLifetime.SyncRoot)
			{
				// Task IDs must be unique among live tasks. A duplicate throws before any work is
				// queued, and an ID becomes reusable once its task completes or is cancelled.
				if(userStateToLifetime.Contains(taskId))
				{
					throw new ArgumentException("已存在此任务号！", "taskId");
				}
				userStateToLifetime[taskId] = asyncOp;
			}

			WorkerEventHandler workerDelegate = new WorkerEventHandler(CalculateWorker);
			// BeginInvoke queues CalculateWorker on the thread pool. EndInvoke is never called;
			// outcomes travel through the completed event instead.
			workerDelegate.BeginInvoke(asyncOp, null, null);
		}

		[SuppressMessage("Microsoft.Design", "CA1030:应当将事件用作方法。", Justification = "使方法更自然、更显式。")]
		public event ProgressChangedEventHandler ProgressChanged
		{
			add
			{
				ProgressChangedEvent = (ProgressChangedEventHandler) Delegate.Combine(ProgressChangedEvent, value);
			}
			remove
			{
				ProgressChangedEvent = (ProgressChangedEventHandler) Delegate.Remove(ProgressChangedEvent, value);
			}
		}

		/// <summary>
		/// 完全事件
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1030:应当将事件用作方法。", Justification = "使方法更自然、更显式。")]
		public event CalculatePrimeCompletedEventHandler CalculatePrimeCompleted
		{
			add 
			{ 
				CalculatePrimeCompletedEvent = (CalculatePrimeCompletedEventHandler) Delegate.Combine(CalculatePrimeCompletedEvent, value);
			}
			remove 
			{ 
				CalculatePrimeCompletedEvent = (CalculatePrimeCompletedEventHandler) Delegate.Remove(CalculatePrimeCompletedEvent, value);
			}
		}

		/// <summary>
		/// 取消作业根据取消设置用户状态对象
		/// </summary>
		/// <param name="taskId"></param>
		public void CancelAsync(object taskId)
		{
			//执行锁定 
			AsyncOperation workItem = userStateToLifetime[taskId] as AsyncOperation;
			if (workItem != null)
			{
				lock (userStateToLifetime.SyncRoot)
				{
					userStateToLifetime.Remove(taskId);
				}
			}
		}

		///<summary>
		///返回底层异步操作的进度，提供补充信息。
		///</summary>
		public class CalculatePrimeProgressChangedEventArgs : ProgressChangedEventArgs
		{
			private string msg = "";

			///<summary>
			///初始化 CalculatePrimeProgressChangedEventArgs 对象。
			///</summary>
			///<param name="progressPercentage">以百分比表示的异步任务进度。</param>
			///<param name="userToken">指明哪个异步操作引发此事件的唯一标示符。</param>
			public CalculatePrimeProgressChangedEventArgs(int progressPercentage, object userToken)
				: base(progressPercentage, userToken)
			{
			}

			///<summary>
			///初始化 CalculatePrimeProgressChangedEventArgs 对象。
			///</summary>
			///<param name="msg">提供关于操作的补充信息。</param>
			///<param name="userToken">指明哪个异步操作引发此事件的唯一标识符。</param>
			public CalculatePrimeProgressChangedEventArgs(string msg, object userToken)
				: base(1, userToken)
			{
				this.msg = msg;
			}

			/// <summary>
			/// 提供关于进度更新的信息。
			/// </summary>
			public string Msg
			{
				get
				{
					return msg;
				}
			}
		}
	}
}
