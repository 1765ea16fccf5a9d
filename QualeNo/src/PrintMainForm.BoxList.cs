/*
 * Builds the single-order packing list. It checks which orders are ticked in the order grid, loads
 * one order's box rows and header data from the server into the box-list grid and `boxOrderInfo`,
 * and then writes them to an Excel sheet that is saved and printed on a background thread.
 * `LoadOrderBoxList` must run before `btnBoxPrint_Click`, because `BoxPrint` reads the grid's data
 * source and `boxOrderInfo` that the load leaves behind. `SelectCheckOrderData` separately
 * collects the ticked orders, and only accepts them when they all share one courier. The
 * column-move handlers persist grid layout, and `GetDistinctPrimaryKeyColumnTable` deduplicates a
 * table on chosen columns.
 */
namespace QualeNo
{
	using System;
	using System.IO;
	using System.Linq;
	using System.Windows.Forms;
	using System.Data;
	using System.Drawing;
	using System.Threading;
	using DevExpress.XtraPrinting;
	using DevExpress.XtraGrid.Views.Grid.ViewInfo;
	using DevExpress.XtraGrid.Columns;
	using QualeNo.Server.BLL;
	// excel 操作
	using Helper.VelteLio;
	using Excel = Microsoft.Office.Interop.Excel;
	public partial class PrintMainForm : DevExpress.XtraEditors.XtraForm
	{
		#region 获取已选中订单数据
		/// <summary>
		/// 功能描述:获取已选中订单数据
		/// </summary>
		/// <returns>返回数据集</returns>
		private DataTable SelectCheckOrderData(ref string errInfo)
		{
			// 获取选中数据
			this.grdOrderList.FocusedView.CloseEditor();
			// Closing the editor and posting the focused row first lets `GetRowCellValue` below
			// see a checkbox the user has just ticked, which could otherwise still sit in the open
			// editor.
			this.grdOrderList.FocusedView.UpdateCurrentRow();
			// The result has a fixed schema of fourteen columns, filled only from grid rows whose
			// 选择 cell reads "True".
			DataTable dtSelect = new DataTable();
			dtSelect.Columns.Add(new DataColumn("编号"));
			dtSelect.Columns.Add(new DataColumn("订单编号"));
			dtSelect.Columns.Add(new DataColumn("快递单号"));
			dtSelect.Columns.Add(new DataColumn("快递公司"));
			dtSelect.Columns.Add(new DataColumn("快递公司名称"));
			dtSelect.Columns.Add(new DataColumn("是否挂起"));
			dtSelect.Columns.Add(new DataColumn("处理状态"));
			dtSelect.Columns.Add(new DataColumn("付款状态"));
			dtSelect.Columns.Add(new DataColumn("是否货到付款"));
			dtSelect.Columns.Add(new DataColumn("已打印"));
			dtSelect.Columns.Add(new DataColumn("打印日期"));
			dtSelect.Columns.Add(new DataColumn("发货状态"));
			dtSelect.Columns.Add(new DataColumn("外部打印时间"));
			dtSelect.Columns.Add(new DataColumn("序列"));
			DataRow dr = null;
			string rowIsCheck = string.Empty;
			string logDesc = string.Empty;
			for (int i = 0; i < this.grdwList.RowCount; i++)
			{
				// 获取订单列表中已选择的行
				rowIsCheck = this.grdwList.GetRowCellValue(i, "选择").ToString();
				if (rowIsCheck == "True")
				{
					if (dtSelect.Rows.Count > 0)
					{
						// The filter counts the rows already collected that have this row's
						// courier code, with single quotes doubled so the expression parses. For
						// example, with 3 collected rows all of courier A and a new row of courier
						// B, the match count is 0, which is less than 3, so the selection is
						// rejected.
						if (dtSelect.Select("快递公司='" + this.grdwList.GetRowCellValue(i, "快递公司编号").ToString().Replace("'", "''") + "'").Length < dtSelect.Rows.Count)
						{
							errInfo = "选中订单的快递公司必须一致！";
							// The loop stops at the first mismatch, so the returned table holds
							// only the rows before it and `errInfo` is set. Callers must check
							// `errInfo` rather than the row count.
							break;
						}
					}
					dr = dtSelect.NewRow();
					if (dtSelect.Columns.Contains("编号")) dr["编号"] = this.grdwList.GetRowCellValue(i, "objid").ToString();
					if (dtSelect.Columns.Contains("订单编号")) dr["订单编号"] = this.grdwList.GetRowCellValue(i, "订单编号").ToString();
					if (dtSelect.Columns.Contains("快递公司")) dr["快递公司"] = this.grdwList.GetRowCellValue(i, "快递公司编号").ToString();
					if (dtSelect.Columns.Contains("快递公司名称")) dr["快递公司名称"] = this.grdwList.GetRowCellValue(i, "快递公司名称").ToString();
					if (dtSelect.Columns.Contains("快递单号")) dr["快递单号"] = this.grdwList.GetRowCellValue(i, "快递单号").ToString();
					if (dtSelect.Columns.Contains("是否挂起")) dr["是否挂起"] = this.grdwList.GetRowCellValue(i, "是否挂起").ToString();
					if (dtSelect.Columns.Contains("处理状态")) dr["处理状态"] = this.grdwList.GetRowCellValue(i, "处理状态").ToString();
					if (dtSelect.Columns.Contains("是否货到付款")) dr["是否货到付款"] = this.grdwList.GetRowCellValue(i, "是否货到付款").ToString();
					if (dtSelect.Columns.Contains("已打印")) dr["已打印"] = this.grdwList.GetRowCellValue(i, "已打印").ToString();
					if (dtSelect.Columns.Contains("打印日期")) dr["打印日期"] = this.grdwList.GetRowCellValue(i, "打印日期").ToString();
					if (dtSelect.Columns.Contains("发货状态")) dr["发货状态"] = this.grdwList.GetRowCellValue(i, "发货状态").ToString();
					if (dtSelect.Columns.Contains("外部打印时间")) dr["外部打印时间"] = this.grdwList.GetRowCellValue(i, "外部打印时间").ToString();
					if (dtSelect.Columns.Contains("付款状态")) dr["付款状态"] = this.grdwList.GetRowCellValue(i, "付款状态").ToString();
					// 序列 is assigned as the raw cell value, while every other column goes through
					// `ToString` first.
					if (dtSelect.Columns.Contains("序列")) dr["序列"] = this.grdwList.GetRowCellValue(i, "序列");
					dtSelect.Rows.Add(dr);
				}
			}
			return dtSelect;
		}
		#endregion
		/// <summary>
		/// 列改变，保存到本地
		/// </summary>
		private void grdwList_ColumnPositionChanged(object sender, EventArgs e)
		{
			// The layout is saved only while `blnLoadColumnStyle` is set, so column moves at other
			// times are not persisted.
			if (this.blnLoadColumnStyle)
			{
				SaveGridViewStyleLocal();
			}
		}
                 
		/// <summary>
		/// 列改变，保存到本地
		/// </summary>
		private void grdwDetail_ColumnPositionChanged(object sender, EventArgs e)
		{
			// Same rule as the order grid: detail-grid column moves are saved locally only while
			// `blnLoadColumnStyle` is set.
			if (this.blnLoadColumnStyle)
			{
				SaveGridViewStyleLocal();
			}
		}
		#region 箱单打印

		/// <summary>
		/// 传入订单集，获取明细箱单并进行装货清单显示
		/// </summary>
		/// <param name="obj">obj</param>
		public void LoadOrderBoxList(object obj)
		{
			if (this.InvokeRequired)
			{
				// When called from a non-UI thread, the method re-posts itself to the form's
				// thread with the same argument and returns at once, so all grid access below
				// happens on the UI thread.
				this.BeginInvoke(new LoadData(this.LoadOrderBoxList), new object[] { obj });
			}
			else
			{
				DataTable dtSelected = new DataTable();
				// `MyHelper.IsSelected` fills `dtSelected` with the ticked rows. A false result
				// shows the same prompt as an empty selection.
				if (MyHelper.IsSelected(this.grdwList, "选择", ref dtSelected))
				{
					// The box grid and the counters `productCount`, `boxCount` and `totalWeight`
					// are reset before the count checks, so a rejected selection still leaves an
					// empty box list.
					this.grdPrintOrderBoxList.DataSource = null;
					productCount = 0;
					boxCount = 0;
					totalWeight = 0;
					if (dtSelected.Rows.Count == 0)
					{
						MessageBox.Show("请选择一条订单！", "提示");
						return;
					}
					//只能选择一条订单
					if (dtSelected.Rows.Count > 1)
					{
						MessageBox.Show("箱单打印只能选择一条订单！", "提示");
						return;
					}
					else
					{
						//订单流水号
						string oldobjidarr = dtSelected.Rows[0]["objexplain_chk"].ToString();
						DataTable dtOut = new DataTable();
						WFPUSER_T0404ServerBLL ServerBLLPrint = new WFPUSER_T0404ServerBLL();
						// The order key from objexplain_chk is kept in `boxOrderNum` as well as
						// being sent to the server query.
						boxOrderNum = oldobjidarr.ToString();
						DataSet dt = ServerBLLPrint.SelectOrderBoxList(oldobjidarr.ToString());
						this.grdPrintLogList.DataSource = null;
						// If the server reports an error in `Err`, nothing is bound and the box
						// grid stays empty after the reset above.
						if (string.IsNullOrEmpty(ServerBLLPrint.Err))
						{
							if (dt.Tables.Count > 1)
							{
								// The second table of the result is the box list. A result with
								// one table or none binds nothing.
								this.grdPrintOrderBoxList.DataSource = dt.Tables[1];
								for (int i = 0; i < grvPrintOrderBoxList.Columns.Count; i++)
								{
									// Every bound column is made read-only, so the user cannot
									// edit rows before they are written to Excel.
									grvPrintOrderBoxList.Columns[i].OptionsColumn.ReadOnly = true;
								}
								if (dt.Tables.Count > 3)
								{
									// The fourth table becomes `boxOrderInfo`, which `BoxPrint`
									// reads for the order number, consignee, phone, address,
									// remarks, salesman and date. When fewer than four tables come
									// back, `boxOrderInfo` keeps whatever it held before.
									boxOrderInfo = dt.Tables[3];
								}
							}
						}
					}
				}
				else
				{
					MessageBox.Show("请选择一条订单！", "提示");
				}
			}
		}
		public string BaseDirectory
		{
			// The application's base directory, read from the current AppDomain.
			get { return System.AppDomain.CurrentDomain.BaseDirectory; }
		}
		/// <summary>
		/// 箱单打印
		/// </summary>
		private void btnBoxPrint_Click(object sender, EventArgs e)
		{
			#region 线程调用
			Thread oThread;// 线程对象
			Thread thread1; // 线程1
			// The data source is read here on the UI thread and captured by the closure passed to
			// `BoxPrint`.
			var dtSelect = this.grdPrintOrderBoxList.DataSource as DataTable;
			ThreadStart threadHand1_Run; // 线程1 执行方法
			threadHand1_Run = () =>
			{
				//调用打印方法
				BoxPrint(dtSelect);
			};

			// A dispatcher thread does nothing but start a second thread that runs `BoxPrint`, so
			// the click handler returns at once and the form stays responsive while Excel works.
			ThreadStart dispatchStart = () =>
			{
				// 线程1的对象, 其线程为threadHand1
				thread1 = new Thread(threadHand1_Run);
				thread1.Start();
			};
			// 实例化线程
			oThread = new Thread(dispatchStart);
			// The status text is set before the thread starts. `BoxPrint` clears it through
			// `BeginInvoke` when it finishes.
			this.lblMsg.Text = "正在初始化，准备打印数据，请稍候...";

			// 启动调度线程
			oThread.Start();
			#endregion
		}

		/// <summary>
		/// 按订单生产箱单
		/// </summary>
		/// <param name="dt1">箱单列表数据源</param>
		private void BoxPrint(DataTable dt1)
		{
			string surl = "";
			string obj = "";
			// `icount` is the 1-based Excel row being written. It advances after each header row,
			// so the column-name row is row 7 and data starts at row 8.
			int icount = 1;//excel行游标
			//初始化
			ExcelPrintOperating ZENDAZOExcelPrintOperating = new ExcelPrintOperating();
			//得到模板路径
			string appDir = this.BaseDirectory;
			DataView dv = new DataView();
			//如果需要合并、总行数、总箱数、总立方数、千箱单价
			Excel.Application Kapp = new Excel.ApplicationClass();
			if (Kapp == null)
			{
				return;
			}

			// The `try`/`finally` makes sure the Excel process is killed even if writing fails or
			// one of the early returns below is taken. An early return also skips printing and
			// leaves the status text in place.
			try
			{
			Kapp.Visible = false;     //为了避免excel对话框从而导致程序暂时终止的问题
			Kapp.UserControl = true; //很重要，没有这一句，excel在你看不到的地方运行。
			// 新建工作表，并写入数据
			Excel.Workbooks wbs = Kapp.Workbooks;
			// `xlWBATWorksheet` creates a workbook with a single worksheet, which is fetched next
			// by its 1-based index.
			Excel._Workbook wb = wbs.Add(Excel.XlWBATemplate.xlWBATWorksheet);
			Excel.Sheets Sheets = wb.Worksheets;
			Excel._Worksheet ws = (Excel._Worksheet)Sheets.get_Item(1);
			if (ws == null)
			{
				return;
			}
			var dtSelect = this.grdPrintOrderBoxList.DataSource as DataTable;
			if (dtSelect == null)
			{
				return;
			}
			//添加表头
			System.Data.DataTable dthead = dtSelect.Copy();
			// The copy gets one extra blank row appended. The data loop below uses that last row
			// as the 合计 (total) row, which is why the sums run over `Rows.Count - 1` rows.
			System.Data.DataRow drthead = dthead.NewRow();
			dthead.Rows.Add(drthead);
			//生成箱单的数据列数，含套装编号列时最后一列不输出
			int imax = dthead.Columns.Contains("套装编号") ? dthead.Columns.Count - 1 : dthead.Columns.Count;

			// 第一行合并单元格
			ZENDAZOExcelPrintOperating.Merge(ws, ws.Cells[icount, 1], ws.Cells[icount, imax]);
			// `imax` is the last output column and bounds every merge and border. When 套装编号 is
			// present the table's last column is not output; for example, 13 columns with 套装编号
			// give `imax` 12.
			ZENDAZOExcelPrintOperating.WriteRange(ws, ws.Cells[icount, 1], ws.Cells[icount, imax], "示例发货单位");
			ZENDAZOExcelPrintOperating.SetHAlignCenter(ws, ws.Cells[icount, 1], ws.Cells[icount, 1]);
			ZENDAZOExcelPrintOperating.SetFontSize(ws, ws.Cells[icount, 1], ws.Cells[icount, 1], 16);
			ZENDAZOExcelPrintOperating.SetRowHeight(ws, ws.Cells[icount, 1], ws.Cells[icount, 1], 32.25);
			icount++;
			// 第二行合并单元格
			ZENDAZOExcelPrintOperating.Merge(ws, ws.Cells[icount, 1], ws.Cells[icount, imax]);
			ZENDAZOExcelPrintOperating.WriteRange(ws, ws.Cells[icount, 1], ws.Cells[icount, imax], "发货清单");
			ZENDAZOExcelPrintOperating.SetHAlignCenter(ws, ws.Cells[icount, 1], ws.Cells[icount, 1]);
			ZENDAZOExcelPrintOperating.SetFontSize(ws, ws.Cells[icount, 1], ws.Cells[icount, 1], 16);
			ZENDAZOExcelPrintOperating.SetRowHeight(ws, ws.Cells[icount, 1], ws.Cells[icount, 1], 32.25);
			icount++;
			// 第三行
			ZENDAZOExcelPrintOperating.SetRowHeight(ws, ws.Cells[icount, 1], ws.Cells[icount, 1], 30);
			// Row 3 holds the order-number label, a merged value area over columns 2–4, the 发货时间
			// label over columns 5–6, and a merged area from column 7 to `imax`.
			ZENDAZOExcelPrintOperating.WriteRange(ws, ws.Cells[icount, 1], ws.Cells[icount, 1], "订单号");
			ZENDAZOExcelPrintOperating.SetFontSize(ws, ws.Cells[icount, 1], ws.Cells[icount, 1], 12);
			ZENDAZOExcelPrintOperating.Merge(ws, ws.Cells[icount, 2], ws.Cells[icount, 4]);
			ZENDAZOExcelPrintOperating.WriteAfterMerge(ws, ws.Cells[icount, 5], ws.Cells[icount, 6], "发货时间");
			ZENDAZOExcelPrintOperating.SetFontSize(ws, ws.Cells[icount, 5], ws.Cells[icount, 5], 12);
			ZENDAZOExcelPrintOperating.Merge(ws, ws.Cells[icount, 7], ws.Cells[icount, imax]);
			icount++;
			// The current row (row 4) is remembered because its quantity, box and volume cells
			// receive the SUM formulas once the data rows are known.
			int iordroderinfostart = icount;
			// 第四行
			ZENDAZOExcelPrintOperating.SetRowHeight(ws, ws.Cells[icount, 1], ws.Cells[icount, 1], 30);
			ZENDAZOExcelPrintOperating.WriteRange(ws, ws.Cells[icount, 1], ws.Cells[icount, 1], "订单编号");
			ZENDAZOExcelPrintOperating.SetFontSize(ws, ws.Cells[icount, 1], ws.Cells[icount, 1], 12);
			// Each header value falls back to an empty string when `boxOrderInfo` has no rows.
			ZENDAZOExcelPrintOperating.WriteAfterMerge(ws, ws.Cells[icount, 2], ws.Cells[icount, 2], boxOrderInfo.Rows.Count > 0 ? boxOrderInfo.Rows[0]["订单编号"].ToString() : "");
			ZENDAZOExcelPrintOperating.WriteAfterMerge(ws, ws.Cells[icount, 3], ws.Cells[icount, 3], "数量");
			ZENDAZOExcelPrintOperating.SetFontSize(ws, ws.Cells[icount, 3], ws.Cells[icount, 3], 12);
			ZENDAZOExcelPrintOperating.Merge(ws, ws.Cells[icount, 4], ws.Cells[icount, 4]);
			ZENDAZOExcelPrintOperating.WriteAfterMerge(ws, ws.Cells[icount, 5], ws.Cells[icount, 5], "箱数");
			ZENDAZOExcelPrintOperating.SetFontSize(ws, ws.Cells[icount, 5], ws.Cells[icount, 5], 12);
			ZENDAZOExcelPrintOperating.WriteAfterMerge(ws, ws.Cells[icount, 7], ws.Cells[icount, 8], "立方数合计");
			ZENDAZOExcelPrintOperating.SetFontSize(ws, ws.Cells[icount, 7], ws.Cells[icount, 8], 12);
			ZENDAZOExcelPrintOperating.Merge(ws, ws.Cells[icount, 9], ws.Cells[icount, imax]);

			//增加底层实现框线功能
			ws.Range[ws.Cells[icount, 1], ws.Cells[icount, imax]].Borders.Color = ColorTranslator.ToOle(Color.Black);
			// Row 4 gets black borders across columns 1 to `imax` before moving on to the
			// consignee row.
			icount++;
			// 第五行
			ZENDAZOExcelPrintOperating.SetRowHeight(ws, ws.Cells[icount, 1], ws.Cells[icount, 1], 30);
			ZENDAZOExcelPrintOperating.WriteRange(ws, ws.Cells[icount, 1], ws.Cells[icount, 1], "收货人");
			ZENDAZOExcelPrintOperating.SetFontSize(ws, ws.Cells[icount, 1], ws.Cells[icount, 1], 12);
			ZENDAZOExcelPrintOperating.WriteAfterMerge(ws, ws.Cells[icount, 2], ws.Cells[icount, 6], boxOrderInfo.Rows.Count > 0 ? boxOrderInfo.Rows[0]["客户名称"].ToString() : "");
			ZENDAZOExcelPrintOperating.WriteRange(ws, ws.Cells[icount, 7], ws.Cells[icount, 7], "电话");
			ZENDAZOExcelPrintOperating.SetFontSize(ws, ws.Cells[icount, 7], ws.Cells[icount, 7], 12);
			ZENDAZOExcelPrintOperating.WriteAfterMerge(ws, ws.Cells[icount, 8], ws.Cells[icount, imax], boxOrderInfo.Rows.Count > 0 ? boxOrderInfo.Rows[0]["电话"].ToString() : "");
			//增加底层实现框线功能
			ws.Range[ws.Cells[icount, 1], ws.Cells[icount, imax]].Borders.Color = ColorTranslator.ToOle(Color.Black);
			icount++;
			// 第六行，收货地址
			ZENDAZOExcelPrintOperating.SetRowHeight(ws, ws.Cells[icount, 1], ws.Cells[icount, 1], 40);
			ZENDAZOExcelPrintOperating.WriteRange(ws, ws.Cells[icount, 1], ws.Cells[icount, 1], "收货地址");
			ZENDAZOExcelPrintOperating.WriteAfterMerge(ws, ws.Cells[icount, 2], ws.Cells[icount, imax], boxOrderInfo.Rows.Count > 0 ? boxOrderInfo.Rows[0]["收货地址"].ToString() : "");
			//增加底层实现框线功能
			ws.Range[ws.Cells[icount, 1], ws.Cells[icount, imax]].Borders.Color = ColorTranslator.ToOle(Color.Black);
			icount++;
			#region 列名行设置
			//将服务器返回数据的列名输出到excel标题行
			String countAlp = "";
			String boxAlp = "";
			String veolAlpha = "";
			int introw = 0;
			for (; introw < imax; introw++)
			{
				if (dthead.Columns[introw].ColumnName.Equals("数量"))
				{
					// `introw` is 0-based while Excel columns are 1-based, hence the +1. For
					// example, 数量 at index 3 yields "D".
					countAlp = GetLetterByNumber((introw + 1).ToString());
				}
				if (dthead.Columns[introw].ColumnName.Equals("箱数"))
				{
					boxAlp = GetLetterByNumber((introw + 1).ToString());
				}
				if (dthead.Columns[introw].ColumnName.Equals("立方数"))
				{
					veolAlpha = GetLetterByNumber((introw + 1).ToString());
				}
				// The 长, 宽 and 高 column names are not written, leaving those header cells blank.
				if (!(dthead.Columns[introw].ColumnName.Equals("长")
					|| dthead.Columns[introw].ColumnName.Equals("宽")
					|| dthead.Columns[introw].ColumnName.Equals("高")))
				{
					ws.Cells[icount, introw + 1] = dthead.Columns[introw].ColumnName;

				}
				//增加底层实现框线功能
				ws.Range[ws.Cells[icount, 1], ws.Cells[icount, imax]].Borders.Color = ColorTranslator.ToOle(Color.Black);

			}//end for
			// The three columns just before the last share one merged 纸箱尺寸 heading.
			ZENDAZOExcelPrintOperating.WriteAfterMerge(ws, ws.Cells[icount, imax - 3], ws.Cells[icount, imax - 1], "纸箱尺寸");
			ZENDAZOExcelPrintOperating.SetHAlignCenter(ws, ws.Cells[icount, 1], ws.Cells[icount, imax]);
			icount++;
			#endregion


			#region 表格数据录入
			String pinnumAlp = "";
			String boxnumAlp = "";
			String tvnumAlp = "";
			introw = 0;
			// One term per data row is joined with "+". With three data rows starting at row 8 and
			// 数量 in column D, the result is `=SUM(D8+D9+D10)`.
			for (; introw < dthead.Rows.Count - 1; introw++)
			{
				if (introw == 0)
				{
					pinnumAlp = pinnumAlp + countAlp + (icount + introw);
					boxnumAlp = boxnumAlp + boxAlp + (icount + introw);
					tvnumAlp = tvnumAlp + veolAlpha + (icount + introw);

				}
				else
				{
					pinnumAlp = pinnumAlp + "+" + countAlp + (icount + introw);
					boxnumAlp = boxnumAlp + "+" + boxAlp + (icount + introw);
					tvnumAlp = tvnumAlp + "+" + veolAlpha + (icount + introw);
				}
			}//end for
			pinnumAlp = "=SUM(" + pinnumAlp + ")";
			boxnumAlp = "=SUM(" + boxnumAlp + ")";
			tvnumAlp = "=SUM(" + tvnumAlp + ")";
			// The totals go into row 4: quantity in column 4, boxes in column 6, and volume merged
			// from column 9 to `imax` with four decimal places.
			ZENDAZOExcelPrintOperating.WriteAfterMerge(ws, ws.Cells[iordroderinfostart, 4], ws.Cells[iordroderinfostart, 4], pinnumAlp);
			ZENDAZOExcelPrintOperating.WriteAfterMerge(ws, ws.Cells[iordroderinfostart, 6], ws.Cells[iordroderinfostart, 6], boxnumAlp);
			ZENDAZOExcelPrintOperating.WriteAfterMerge(ws, ws.Cells[iordroderinfostart, 9], ws.Cells[iordroderinfostart, imax], tvnumAlp);
			ZENDAZOExcelPrintOperating.SetNumberFormat(ws, ws.Cells[iordroderinfostart, 9], ws.Cells[iordroderinfostart, imax], "0.0000");
			// `mergerColumnBegin` is the first sheet row of the current group of consecutive rows
			// that share 系列品, 规格 and 装箱数.
			int mergerColumnBegin = icount;
			String mergerrange = "";
			bool issum = false;
			introw = 0;
			for (; introw < dthead.Rows.Count; introw++)
			{
				// Each row is first set to text format. The last column then gets four decimal
				// places, and columns 4 and 6 have their format cleared so the numbers and
				// formulas there are not stored as text.
				ZENDAZOExcelPrintOperating.SetNumberFormat(ws, ws.Cells[icount + introw, 1], ws.Cells[icount + introw, imax], "@");
				ZENDAZOExcelPrintOperating.SetNumberFormat(ws, ws.Cells[icount + introw, imax], ws.Cells[icount + introw, imax], "0.0000");
				ZENDAZOExcelPrintOperating.SetNumberFormat(ws, ws.Cells[icount + introw, 6], ws.Cells[icount + introw, 6], "");
				ZENDAZOExcelPrintOperating.SetNumberFormat(ws, ws.Cells[icount + introw, 4], ws.Cells[icount + introw, 4], "");
				// Every row except the appended blank one is a data row.
				if (dthead.Rows.Count - introw > 1)
				{
					ws.Cells[icount + introw, 1] = dthead.Rows[introw]["系列品"].ToString();
					ws.Cells[icount + introw, 2] = dthead.Rows[introw]["货号"].ToString();
					ws.Cells[icount + introw, 3] = dthead.Rows[introw]["规格"].ToString();
					ws.Cells[icount + introw, 4] = dthead.Rows[introw]["数量"].ToString();
					ws.Cells[icount + introw, 8] = dthead.Rows[introw]["装箱率"].ToString();
					// A group closes at the last data row, or when the next row differs in trimmed
					// 系列品, 规格 or 装箱数. Otherwise the row joins the open group.
					if (dthead.Rows.Count - introw == 2)
					{
						issum = true;
					}
					else
					{
						if (!(dthead.Rows[introw]["系列品"].ToString().Trim().Equals(dthead.Rows[introw + 1]["系列品"].ToString().Trim())
							&& dthead.Rows[introw]["规格"].ToString().Trim().Equals(dthead.Rows[introw + 1]["规格"].ToString().Trim())
							&& dthead.Rows[introw]["装箱数"].ToString().Trim().Equals(dthead.Rows[introw + 1]["装箱数"].ToString().Trim())))
						{
							issum = true;
						}
						else
						{
							issum = false;
						}
					}
					if (issum)
					{
						// 后一行的规格、系列品、装箱数与当前不一致，合并、求和
						int mi = 4;
						// When a group closes, each table column from index 4 to `imax - 1` is
						// written into sheet column `mi + 1` from the group's last row. The value
						// is merged across the group when it spans several rows. Index 7 (sheet
						// column 8) is skipped because 装箱率 was already written per row.
						for (; mi < imax; mi++)
						{
							if (mi != 7)
							{
								if (mergerColumnBegin < icount + introw)
								{
									ZENDAZOExcelPrintOperating.WriteAfterMerge(ws, ws.Cells[mergerColumnBegin, mi + 1], ws.Cells[icount + introw, mi + 1], dthead.Rows[introw][mi].ToString());
									//增加底层实现框线功能
									ws.Range[ws.Cells[mergerColumnBegin, mi + 1], ws.Cells[icount + introw, mi + 1]].Borders.Color = ColorTranslator.ToOle(Color.Black);
								}
								else
								{
									ws.Cells[icount + introw, mi + 1] = dthead.Rows[introw][mi].ToString();
								}

							}
						}
						mergerrange = "(";
						// The group's quantity cells in column D are summed. A group covering rows
						// 8–9 gives "(D8+D9)".
						for (int i1 = mergerColumnBegin; i1 < icount + introw + 1; i1++)
						{
							mergerrange = mergerrange + "D" + (i1).ToString() + "+";
						}
						mergerrange = mergerrange.TrimEnd(new char[] { '+' });
						mergerrange = mergerrange + ")";
						if (!mergerrange.Equals("()"))
						{
							// Column 12 of the group gets the box count, rounded up to a whole
							// number by `CEILING`. For example, D8=25, D9=15 and G8=12 give
							// CEILING(40/12,1)=4.
							ZENDAZOExcelPrintOperating.WriteRange(ws, ws.Cells[mergerColumnBegin, 12], ws.Cells[icount + introw, 12], "=CEILING(" + mergerrange + "/G" + mergerColumnBegin + ",1)");
						}
						// The last column gets columns F, I, J and K of the group's first row
						// multiplied together and scaled by 0.000001. For example,
						// 4×50×40×30×0.000001 = 0.24.
						ZENDAZOExcelPrintOperating.WriteRange(ws, ws.Cells[mergerColumnBegin, imax], ws.Cells[icount + introw, imax], "=F" + mergerColumnBegin + "*I"
															+ mergerColumnBegin + "*J" + mergerColumnBegin + "*K" + mergerColumnBegin + "*0.000001");
						mergerrange = "";
						// The next group starts on the row after this one.
						mergerColumnBegin = icount + introw + 1;

					}
					ZENDAZOExcelPrintOperating.SetHAlignCenter(ws, ws.Cells[icount + introw, 1], ws.Cells[icount + introw, imax]);
				}
				// The blank last row becomes 合计, reusing the same SUM formulas as row 4, but with
				// the volume total in column 12.
				if (dthead.Rows.Count - introw == 1)
				{
					ZENDAZOExcelPrintOperating.SetNumberFormat(ws, ws.Cells[icount + introw, 1], ws.Cells[icount + introw, imax], "");
					ws.Cells[icount + introw, 1] = "合计";
					ZENDAZOExcelPrintOperating.WriteAfterMerge(ws, ws.Cells[icount + introw, 4], ws.Cells[icount + introw, 4], pinnumAlp);
					ZENDAZOExcelPrintOperating.WriteAfterMerge(ws, ws.Cells[icount + introw, 6], ws.Cells[icount + introw, 6], boxnumAlp);
					ZENDAZOExcelPrintOperating.WriteAfterMerge(ws, ws.Cells[icount + introw, 12], ws.Cells[icount + introw, 12], tvnumAlp);
				}
				ZENDAZOExcelPrintOperating.SetHAlignCenter(ws, ws.Cells[icount + introw, 1], ws.Cells[icount + introw, imax]);
				//增加底层实现框线功能
				ws.Range[ws.Cells[icount + introw, 1], ws.Cells[icount + introw, imax]].Borders.Color = ColorTranslator.ToOle(Color.Black);

			}

			//在合计后一行加上包装方式与备注
			int introws = dthead.Rows.Count + icount;
			// The footer starts on the row right after 合计 (`Rows.Count + icount`), with 包装方式, 备注
			// and the remarks merged from column 4 to `imax`.
			ZENDAZOExcelPrintOperating.WriteAfterMerge(ws, ws.Cells[introws, 1], ws.Cells[introws, 1], "包装方式");
			ZENDAZOExcelPrintOperating.WriteAfterMerge(ws, ws.Cells[introws, 3], ws.Cells[introws, 3], "备注");
			ZENDAZOExcelPrintOperating.WriteAfterMerge(ws, ws.Cells[introws, 4], ws.Cells[introws, imax], boxOrderInfo.Rows.Count > 0 ? boxOrderInfo.Rows[0]["备注"].ToString() : "");
			//增加底层实现框线功能
			ws.Range[ws.Cells[introws, 1], ws.Cells[introws, imax]].Borders.Color = ColorTranslator.ToOle(Color.Black);
			introws++;
			// 制表日期
			ZENDAZOExcelPrintOperating.WriteAfterMerge(ws, ws.Cells[introws, 1], ws.Cells[introws, 1], "业务员：");
			// The last row shows the salesman and the 制表日期 value from `boxOrderInfo`, plus an
			// empty merged area after 日期.
			ZENDAZOExcelPrintOperating.WriteAfterMerge(ws, ws.Cells[introws, 2], ws.Cells[introws, 2], boxOrderInfo.Rows.Count > 0 ? boxOrderInfo.Rows[0]["业务员"].ToString() : "");
			ZENDAZOExcelPrintOperating.WriteAfterMerge(ws, ws.Cells[introws, 3], ws.Cells[introws, 4], "制表日期：");
			ZENDAZOExcelPrintOperating.WriteAfterMerge(ws, ws.Cells[introws, 5], ws.Cells[introws, 6], boxOrderInfo.Rows.Count > 0 ? boxOrderInfo.Rows[0]["制表日期"].ToString() : "");
			ZENDAZOExcelPrintOperating.WriteAfterMerge(ws, ws.Cells[introws, 8], ws.Cells[introws, 8], "日期：");
			ZENDAZOExcelPrintOperating.Merge(ws, ws.Cells[introws, 9], ws.Cells[introws, imax]);

			// Text wrapping covers everything from A1 to the footer. Only columns A and B get
			// fixed widths.
			ZENDAZOExcelPrintOperating.AutoWrapText(ws, ws.Cells[1, 1], ws.Cells[introws, imax]);
			ZENDAZOExcelPrintOperating.SetColumnWidth(ws, "A", 20);
			ZENDAZOExcelPrintOperating.SetColumnWidth(ws, "B", 15);

			#endregion
			ws.Name = "箱单打印";
			//打印出来	
			obj = DateTime.Now.Ticks.ToString();
			string path = ZENDAZOExcelPrintOperating.GetConfigPath();
			// The file name is the current tick count, so each run writes a new .xls file in the
			// configured folder.
			surl = path + obj + ".xls";
			// Every file already in the folder is deleted before saving, so it holds only the
			// latest box list. A missing folder is created instead.
			if (Directory.Exists(path))
			{
				string[] folders = Directory.GetFiles(path);
				foreach (string folder in folders)
				{
					if (!string.IsNullOrEmpty(folder) && File.Exists(folder))
					{
						File.Delete(folder);
					}
				}
			}
			else
			{
				Directory.CreateDirectory(path);
			}
			ZENDAZOExcelPrintOperating.SaveAs(wb, surl);
			}
			finally
			{
			// `Kill` ends the Excel instance created above, whether the `try` finished or threw.
			ZENDAZOExcelPrintOperating.Kill(Kapp);      //关闭Excel进程
			}
			// Printing works from the saved file, after the Excel instance used for writing is
			// gone.
			ZENDAZOExcelPrintOperating.ExcelPrint(surl, "箱单打印");
			// This runs on the worker thread, so the label is cleared through `BeginInvoke` on the
			// UI thread.
			this.BeginInvoke(new MethodInvoker(() => this.lblMsg.Text = ""));

		}

		/// <summary>
		/// 根据数字得到Excel的列号
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		private string GetLetterByNumber(string str)
		{
			// Maps a 1-based column number given as a string to its letter, from "1"→"A" to
			// "20"→"T". Anything else, including null or empty, returns an empty string.
			string resultStr = "";
			if (!string.IsNullOrEmpty(str))
			{
				switch (str)
				{
					case "1":
						resultStr = "A";
						break;
					case "2":
						resultStr = "B";
						break;
					case "3":
						resultStr = "C";
						break;
					case "4":
						resultStr = "D";
						break;
					case "5":
						resultStr = "E";
						break;
					case "6":
						resultStr = "F";
						break;
					case "7":
						resultStr = "G";
						break;
					case "8":
						resultStr = "H";
						break;
					case "9":
						resultStr = "I";
						break;
					case "10":
						resultStr = "J";
						break;
					case "11":
						resultStr = "K";
						break;
					case "12":
						resultStr = "L";
						break;
					case "13":
						resultStr = "M";
						break;
					case "14":
						resultStr = "N";
						break;
					case "15":
						resultStr = "O";
						break;
					case "16":
						resultStr = "P";
						break;
					case "17":
						resultStr = "Q";
						break;
					case "18":
						resultStr = "R";
						break;
					case "19":
						resultStr = "S";
						break;
					case "20":
						resultStr = "T";
						break;
				}
			}
			return resultStr;
		}
		#endregion
		/// <summary>
		/// 配送方式设置
		/// </summary>
		private void btnCarSet_Click(object sender, EventArgs e)
		{
			// Opens the delivery-method settings dialog modally, centred on this form.
			View.WithFreight.WithFreight wf = new View.WithFreight.WithFreight();
			wf.StartPosition = FormStartPosition.CenterParent;
			wf.ShowDialog();
		}
		/// <summary>
		/// 根据主键列得到唯一的数据集
		/// </summary>
		/// <param name="dt">原数据集</param>
		/// <param name="PrimaryKeyColumns">主键列</param>
		/// <returns></returns>
		public DataTable GetDistinctPrimaryKeyColumnTable(DataTable dt, string[] PrimaryKeyColumns)
		{
			//设置视图以订单编号进行排序
			DataView objDataView = dt.DefaultView;
			// Setting the sort on `dt.DefaultView` changes the view shared by anything bound to
			// that table. It also requires an 订单编号 column. `ToTable(true, ...)` then keeps one row
			// per distinct combination of the given columns.
			objDataView.Sort = "订单编号";
			//使用 DataView.ToTable 函数来产生去重后的数据表，传入的参数为主键列组成的列名数组
			return objDataView.ToTable(true, PrimaryKeyColumns);
		}
	}
}
