using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
namespace wfp.classlibrary
{
    partial class BASC_RICHTEXT 
    {
        private System.ComponentModel.IContainer components;
        private ContextMenuStrip conMenurRich;
        private ToolStripMenuItem TlSpMenusallrtb;
        private ToolStripSeparator tlssrxt01;
        private ToolStripMenuItem TlSpMenuCopyAll;
        private ToolStripMenuItem TlSpMenucopyrtb;
        private ToolStripMenuItem TlSpMenupasrtb;
        private ToolStripSeparator tlssrxt02;
        private ToolStripMenuItem TlSpMenuundo;
        private ToolStripMenuItem TLSpMenuRedo;
        private ToolStripMenuItem TlSpMenulen;
        internal ToolStripMenuItem TlSpFull;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.conMenurRich = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.TlSpMenusallrtb = new System.Windows.Forms.ToolStripMenuItem();
            this.tlssrxt01 = new System.Windows.Forms.ToolStripSeparator();
            this.TlSpMenuCopyAll = new System.Windows.Forms.ToolStripMenuItem();
            this.TlSpMenucopyrtb = new System.Windows.Forms.ToolStripMenuItem();
            this.TlSpMenupasrtb = new System.Windows.Forms.ToolStripMenuItem();
            this.tlssrxt02 = new System.Windows.Forms.ToolStripSeparator();
            this.TlSpMenuundo = new System.Windows.Forms.ToolStripMenuItem();
            this.TLSpMenuRedo = new System.Windows.Forms.ToolStripMenuItem();
            this.TlSpMenulen = new System.Windows.Forms.ToolStripMenuItem();
            this.TlSpFull = new System.Windows.Forms.ToolStripMenuItem();
            this.conMenurRich.SuspendLayout();
            this.SuspendLayout();
            // 
            // conMenurRich
            // 
            this.conMenurRich.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TlSpMenusallrtb,
            this.tlssrxt01,
            this.TlSpMenuCopyAll,
            this.TlSpMenucopyrtb,
            this.TlSpMenupasrtb,
            this.tlssrxt02,
            this.TlSpMenuundo,
            this.TLSpMenuRedo,
            this.TlSpMenulen,
            this.TlSpFull});
            this.conMenurRich.Name = "conMenurRich";
            this.conMenurRich.Size = new System.Drawing.Size(174, 192);
            // 
            // TlSpMenusallrtb
            // 
            this.TlSpMenusallrtb.Name = "TlSpMenusallrtb";
            this.TlSpMenusallrtb.Size = new System.Drawing.Size(173, 22);
            this.TlSpMenusallrtb.Text = "全选 Ctrl+A";
            // 
            // tlssrxt01
            // 
            this.tlssrxt01.Name = "tlssrxt01";
            this.tlssrxt01.Size = new System.Drawing.Size(170, 6);
            // 
            // TlSpMenuCopyAll
            // 
            this.TlSpMenuCopyAll.Name = "TlSpMenuCopyAll";
            this.TlSpMenuCopyAll.Size = new System.Drawing.Size(173, 22);
            this.TlSpMenuCopyAll.Text = "复制全部(Ctrl+A,C)";
            // 
            // TlSpMenucopyrtb
            // 
            this.TlSpMenucopyrtb.Name = "TlSpMenucopyrtb";
            this.TlSpMenucopyrtb.Size = new System.Drawing.Size(173, 22);
            this.TlSpMenucopyrtb.Text = "复制 Ctrl+C";
            // 
            // TlSpMenupasrtb
            // 
            this.TlSpMenupasrtb.Name = "TlSpMenupasrtb";
            this.TlSpMenupasrtb.Size = new System.Drawing.Size(173, 22);
            this.TlSpMenupasrtb.Text = "粘贴 Ctrl+V";
            // 
            // tlssrxt02
            // 
            this.tlssrxt02.Name = "tlssrxt02";
            this.tlssrxt02.Size = new System.Drawing.Size(170, 6);
            // 
            // TlSpMenuundo
            // 
            this.TlSpMenuundo.Name = "TlSpMenuundo";
            this.TlSpMenuundo.Size = new System.Drawing.Size(173, 22);
            this.TlSpMenuundo.Text = "撤销 Ctrl+Z";
            // 
            // TLSpMenuRedo
            // 
            this.TLSpMenuRedo.Name = "TLSpMenuRedo";
            this.TLSpMenuRedo.Size = new System.Drawing.Size(173, 22);
            this.TLSpMenuRedo.Text = "恢复";
            // 
            // TlSpMenulen
            // 
            this.TlSpMenulen.Name = "TlSpMenulen";
            this.TlSpMenulen.Size = new System.Drawing.Size(173, 22);
            this.TlSpMenulen.Text = "字符数";
            // 
            // TlSpFull
            // 
            this.TlSpFull.Name = "TlSpFull";
            this.TlSpFull.ShortcutKeys = System.Windows.Forms.Keys.F11;
            this.TlSpFull.Size = new System.Drawing.Size(173, 22);
            this.TlSpFull.Text = "全屏";
            // 
            // BASC_RICHTEXT
            // 
            this.Font = new System.Drawing.Font("新宋体", 9F);
            this.conMenurRich.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
