/*
 * A banded grid column for images. The two-argument constructor builds a picture editor, binds the
 * column to a field and registers the editor with the grid; the parameterless constructor leaves
 * the column without an editor of its own.
 */
using System.Collections.Generic;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace wfp.classlibrary
{
    /// <summary>
    /// wfp图片编辑框
    /// </summary>
    public class WFPGridMultilayerPictureColumn : WFPGridMultilayerColumn
    {
        /// <summary>
        /// 仓库图片编辑器
        /// </summary>
        private RepositoryItemPictureEdit repositoryItemPictureEdit1;
        /// <summary>
        /// 构造
        /// </summary>
        public WFPGridMultilayerPictureColumn()
        {
            SortMode = DevExpress.XtraGrid.ColumnSortMode.Default;
        }
        /// <summary>
        /// 实例化列
        /// </summary>
        /// <param name="dg">表格</param>
        /// <param name="fieldName">字段</param>
        public WFPGridMultilayerPictureColumn(WFPGridMultilayerControl dg, string fieldName)
        {
            SortMode = DevExpress.XtraGrid.ColumnSortMode.Default;
            // The editor uses Clip, so images are drawn at their own size and cut off at the cell
            // edge. It is added to the grid's RepositoryItems so that the grid holds it; a null dg
            // throws only after FieldName and ColumnEdit have already been set.
            repositoryItemPictureEdit1 = new RepositoryItemPictureEdit();
            repositoryItemPictureEdit1.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Clip;
            this.FieldName = fieldName;
            this.ColumnEdit = repositoryItemPictureEdit1;
            dg.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemPictureEdit1});
        }
    }
}
