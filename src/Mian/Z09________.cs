/*
 * Reuses the Z07修改字符窗口 dialog for drawing names: the base constructor builds the controls first,
 * then this InitializeComponent only changes label1's text and the title; results come back in
 * inputStr and huanStr.
 */
namespace IXRIRIO.Mian
{
    /// <summary>
    /// 修改图纸名称：与修改字符窗口相同的两个输入(inputStr 要修改的文字，huanStr 修改后的文字)，用于图纸名称。
    /// </summary>
    public partial class Z09修改图纸名称窗体 : Z07修改字符窗口
    {
        public Z09修改图纸名称窗体()
        {
            InitializeComponent();
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Text = "图纸名称中要修改的文字：";
            // 
            // Z09修改图纸名称窗体
            // 
            this.Name = "Z09修改图纸名称窗体";
            this.Text = "修改图纸名称";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
