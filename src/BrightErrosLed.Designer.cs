using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using Emgu.CV;
using Emgu.CV.Structure;
using Emgu.CV.CvEnum;

namespace BrightErrorsLed
{
    public partial class BrightErrosLed : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox MainScreen;
        private System.Windows.Forms.TrackBar BrightnessIntensity;
        private System.Windows.Forms.Label BrightnessValue;
        private System.Windows.Forms.Label BrightnessLabel;
        private System.Windows.Forms.Button FullScreenBtn;
        private System.Windows.Forms.TextBox WidthText;
        private System.Windows.Forms.TextBox HeightText;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button OkBtn;
        private System.Windows.Forms.ComboBox HorizontalLinesBox;
        private System.Windows.Forms.ComboBox VerticalLinesBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        public System.Windows.Forms.Button VideoBtn;
        public System.Windows.Forms.ProgressBar progressBar1;
        public System.Windows.Forms.Panel panel1;
        public System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        public System.Windows.Forms.Button OpenBtn;
        public System.Windows.Forms.Button SaveChBtn;
        private System.Windows.Forms.Button CancelBtn;
        private System.Windows.Forms.Button BtnPlayVid;
        private System.Windows.Forms.Button SaveImgBtn;
        private System.Windows.Forms.Button GreenBtn;
        private System.Windows.Forms.Button RedBtn;
        private System.Windows.Forms.Button BlueBtn;
        private System.Windows.Forms.Button ShowLinesBtn;
        private System.Windows.Forms.Button DefaultColorBtn;
        private System.Windows.Forms.Button StopBtn;
        private System.Windows.Forms.ComboBox CodecBox;
        private System.Windows.Forms.ComboBox InterpolationBox;

        //Required by the Windows Form Designer
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //Required by the Windows Form Designer
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BrightErrosLed));
            this.MainScreen = new System.Windows.Forms.PictureBox();
            this.BrightnessIntensity = new System.Windows.Forms.TrackBar();
            this.BrightnessValue = new System.Windows.Forms.Label();
            this.BrightnessLabel = new System.Windows.Forms.Label();
            this.FullScreenBtn = new System.Windows.Forms.Button();
            this.WidthText = new System.Windows.Forms.TextBox();
            this.HeightText = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.OkBtn = new System.Windows.Forms.Button();
            this.HorizontalLinesBox = new System.Windows.Forms.ComboBox();
            this.VerticalLinesBox = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.VideoBtn = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.panel1 = new System.Windows.Forms.Panel();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.OpenBtn = new System.Windows.Forms.Button();
            this.SaveChBtn = new System.Windows.Forms.Button();
            this.SaveImgBtn = new System.Windows.Forms.Button();
            this.GreenBtn = new System.Windows.Forms.Button();
            this.RedBtn = new System.Windows.Forms.Button();
            this.BlueBtn = new System.Windows.Forms.Button();
            this.ShowLinesBtn = new System.Windows.Forms.Button();
            this.DefaultColorBtn = new System.Windows.Forms.Button();
            this.BtnPlayVid = new System.Windows.Forms.Button();
            this.StopBtn = new System.Windows.Forms.Button();
            this.CodecBox = new System.Windows.Forms.ComboBox();
            this.InterpolationBox = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)this.MainScreen).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.BrightnessIntensity).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainScreen
            // 
            this.MainScreen.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.MainScreen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.MainScreen.Location = new System.Drawing.Point(12, 9);
            this.MainScreen.Name = "MainScreen";
            this.MainScreen.Size = new System.Drawing.Size(563, 459);
            this.MainScreen.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.MainScreen.TabIndex = 1;
            this.MainScreen.TabStop = false;
            this.MainScreen.Paint += new System.Windows.Forms.PaintEventHandler(this.MainScreen_Paint);
            this.MainScreen.DoubleClick += new System.EventHandler(this.MainScreen_DoubleClick);
            // 
            // BrightnessIntensity
            // 
            this.BrightnessIntensity.Enabled = false;
            this.BrightnessIntensity.Location = new System.Drawing.Point(12, 516);
            this.BrightnessIntensity.Maximum = 255;
            this.BrightnessIntensity.Minimum = -255;
            this.BrightnessIntensity.Name = "BrightnessIntensity";
            this.BrightnessIntensity.Size = new System.Drawing.Size(563, 45);
            this.BrightnessIntensity.TabIndex = 2;
            this.BrightnessIntensity.Scroll += new System.EventHandler(this.BrightnessIntensity_Scroll);
            // 
            // BrightnessValue
            // 
            this.BrightnessValue.AutoSize = true;
            this.BrightnessValue.Location = new System.Drawing.Point(554, 500);
            this.BrightnessValue.Name = "BrightnessValue";
            this.BrightnessValue.Size = new System.Drawing.Size(13, 13);
            this.BrightnessValue.TabIndex = 3;
            this.BrightnessValue.Text = "0";
            // 
            // BrightnessLabel
            // 
            this.BrightnessLabel.AutoSize = true;
            this.BrightnessLabel.Location = new System.Drawing.Point(489, 500);
            this.BrightnessLabel.Name = "BrightnessLabel";
            this.BrightnessLabel.Size = new System.Drawing.Size(59, 13);
            this.BrightnessLabel.TabIndex = 4;
            this.BrightnessLabel.Text = "Brightness:";
            // 
            // FullScreenBtn
            // 
            this.FullScreenBtn.Location = new System.Drawing.Point(492, 474);
            this.FullScreenBtn.Name = "FullScreenBtn";
            this.FullScreenBtn.Size = new System.Drawing.Size(92, 23);
            this.FullScreenBtn.TabIndex = 5;
            this.FullScreenBtn.Text = "Full Screen";
            this.FullScreenBtn.UseVisualStyleBackColor = true;
            this.FullScreenBtn.Click += new System.EventHandler(this.FullScreenBtn_Click);
            // 
            // WidthText
            // 
            this.WidthText.Location = new System.Drawing.Point(654, 27);
            this.WidthText.Name = "WidthText";
            this.WidthText.Size = new System.Drawing.Size(100, 20);
            this.WidthText.TabIndex = 6;
            // 
            // HeightText
            // 
            this.HeightText.Location = new System.Drawing.Point(654, 66);
            this.HeightText.Name = "HeightText";
            this.HeightText.Size = new System.Drawing.Size(100, 20);
            this.HeightText.TabIndex = 7;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(651, 50);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "Height";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(651, 11);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 13);
            this.label2.TabIndex = 9;
            this.label2.Text = "Width";
            // 
            // OkBtn
            // 
            this.OkBtn.Location = new System.Drawing.Point(679, 102);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new System.Drawing.Size(75, 23);
            this.OkBtn.TabIndex = 10;
            this.OkBtn.Text = "OK";
            this.OkBtn.UseVisualStyleBackColor = true;
            this.OkBtn.Click += new System.EventHandler(this.OkBtn_Click);
            // 
            // HorizontalLinesBox
            // 
            this.HorizontalLinesBox.FormattingEnabled = true;
            this.HorizontalLinesBox.Location = new System.Drawing.Point(581, 169);
            this.HorizontalLinesBox.Name = "HorizontalLinesBox";
            this.HorizontalLinesBox.Size = new System.Drawing.Size(145, 21);
            this.HorizontalLinesBox.TabIndex = 11;
            this.HorizontalLinesBox.SelectedIndexChanged += new System.EventHandler(this.HorizontalLinesBox_SelectedIndexChanged);
            // 
            // VerticalLinesBox
            // 
            this.VerticalLinesBox.FormattingEnabled = true;
            this.VerticalLinesBox.Location = new System.Drawing.Point(762, 169);
            this.VerticalLinesBox.Name = "VerticalLinesBox";
            this.VerticalLinesBox.Size = new System.Drawing.Size(145, 21);
            this.VerticalLinesBox.TabIndex = 12;
            this.VerticalLinesBox.SelectedIndexChanged += new System.EventHandler(this.VerticalLinesBox_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(581, 153);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(116, 13);
            this.label3.TabIndex = 13;
            this.label3.Text = "Choose Horizontal Line";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(759, 153);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(104, 13);
            this.label4.TabIndex = 14;
            this.label4.Text = "Choose Vertical Line";
            // 
            // VideoBtn
            // 
            this.VideoBtn.Enabled = false;
            this.VideoBtn.Location = new System.Drawing.Point(500, 593);
            this.VideoBtn.Name = "VideoBtn";
            this.VideoBtn.Size = new System.Drawing.Size(75, 23);
            this.VideoBtn.TabIndex = 15;
            this.VideoBtn.Text = "Video";
            this.VideoBtn.UseVisualStyleBackColor = true;
            this.VideoBtn.Click += new System.EventHandler(this.VideoBtn_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(8, 46);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(650, 23);
            this.progressBar1.Step = 1;
            this.progressBar1.TabIndex = 16;
            this.progressBar1.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.CancelBtn);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.progressBar1);
            this.panel1.Location = new System.Drawing.Point(235, 320);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(672, 111);
            this.panel1.TabIndex = 17;
            this.panel1.Visible = false;
            // 
            // CancelBtn
            // 
            this.CancelBtn.Location = new System.Drawing.Point(583, 75);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(75, 23);
            this.CancelBtn.TabIndex = 18;
            this.CancelBtn.Text = "Cancel";
            this.CancelBtn.UseVisualStyleBackColor = true;
            this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label5.Location = new System.Drawing.Point(17, 14);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(336, 24);
            this.label5.TabIndex = 17;
            this.label5.Text = "Remastering the video. Please wait";
            this.label5.Visible = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(456, 577);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(176, 13);
            this.label6.TabIndex = 18;
            this.label6.Text = "Aplly changes from image into video";
            // 
            // OpenBtn
            // 
            this.OpenBtn.Location = new System.Drawing.Point(12, 474);
            this.OpenBtn.Name = "OpenBtn";
            this.OpenBtn.Size = new System.Drawing.Size(92, 23);
            this.OpenBtn.TabIndex = 19;
            this.OpenBtn.Text = "OPEN";
            this.OpenBtn.UseVisualStyleBackColor = true;
            this.OpenBtn.Click += new System.EventHandler(this.OpenBtn_Click);
            // 
            // SaveChBtn
            // 
            this.SaveChBtn.Enabled = false;
            this.SaveChBtn.Location = new System.Drawing.Point(12, 593);
            this.SaveChBtn.Name = "SaveChBtn";
            this.SaveChBtn.Size = new System.Drawing.Size(92, 23);
            this.SaveChBtn.TabIndex = 20;
            this.SaveChBtn.Text = "Save Changes";
            this.SaveChBtn.UseVisualStyleBackColor = true;
            this.SaveChBtn.Click += new System.EventHandler(this.SaveChBtn_Click);
            // 
            // SaveImgBtn
            // 
            this.SaveImgBtn.Enabled = false;
            this.SaveImgBtn.Location = new System.Drawing.Point(249, 474);
            this.SaveImgBtn.Name = "SaveImgBtn";
            this.SaveImgBtn.Size = new System.Drawing.Size(92, 23);
            this.SaveImgBtn.TabIndex = 21;
            this.SaveImgBtn.Text = "Save to";
            this.SaveImgBtn.UseVisualStyleBackColor = true;
            this.SaveImgBtn.Click += new System.EventHandler(this.SaveImgBtn_Click);
            // 
            // GreenBtn
            // 
            this.GreenBtn.BackColor = System.Drawing.Color.ForestGreen;
            this.GreenBtn.Location = new System.Drawing.Point(845, 538);
            this.GreenBtn.Name = "GreenBtn";
            this.GreenBtn.Size = new System.Drawing.Size(75, 23);
            this.GreenBtn.TabIndex = 22;
            this.GreenBtn.Text = "Green";
            this.GreenBtn.UseVisualStyleBackColor = false;
            this.GreenBtn.Click += new System.EventHandler(this.GreenBtn_Click);
            // 
            // RedBtn
            // 
            this.RedBtn.BackColor = System.Drawing.Color.Red;
            this.RedBtn.Location = new System.Drawing.Point(845, 567);
            this.RedBtn.Name = "RedBtn";
            this.RedBtn.Size = new System.Drawing.Size(75, 23);
            this.RedBtn.TabIndex = 23;
            this.RedBtn.Text = "Red";
            this.RedBtn.UseVisualStyleBackColor = false;
            this.RedBtn.Click += new System.EventHandler(this.RedBtn_Click);
            // 
            // BlueBtn
            // 
            this.BlueBtn.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.BlueBtn.Location = new System.Drawing.Point(845, 596);
            this.BlueBtn.Name = "BlueBtn";
            this.BlueBtn.Size = new System.Drawing.Size(75, 23);
            this.BlueBtn.TabIndex = 24;
            this.BlueBtn.Text = "Blue";
            this.BlueBtn.UseVisualStyleBackColor = false;
            this.BlueBtn.Click += new System.EventHandler(this.BlueBtn_Click);
            // 
            // ShowLinesBtn
            // 
            this.ShowLinesBtn.Enabled = false;
            this.ShowLinesBtn.Location = new System.Drawing.Point(762, 102);
            this.ShowLinesBtn.Name = "ShowLinesBtn";
            this.ShowLinesBtn.Size = new System.Drawing.Size(75, 23);
            this.ShowLinesBtn.TabIndex = 25;
            this.ShowLinesBtn.Text = "Show Lines";
            this.ShowLinesBtn.UseVisualStyleBackColor = true;
            this.ShowLinesBtn.Click += new System.EventHandler(this.ShowLinesBtn_Click);
            // 
            // DefaultColorBtn
            // 
            this.DefaultColorBtn.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.DefaultColorBtn.Location = new System.Drawing.Point(845, 509);
            this.DefaultColorBtn.Name = "DefaultColorBtn";
            this.DefaultColorBtn.Size = new System.Drawing.Size(75, 23);
            this.DefaultColorBtn.TabIndex = 26;
            this.DefaultColorBtn.Text = "Default Color";
            this.DefaultColorBtn.UseVisualStyleBackColor = false;
            this.DefaultColorBtn.Click += new System.EventHandler(this.DefaultColorBtn_Click);
            // 
            // BtnPlayVid
            // 
            this.BtnPlayVid.Location = new System.Drawing.Point(249, 593);
            this.BtnPlayVid.Name = "BtnPlayVid";
            this.BtnPlayVid.Size = new System.Drawing.Size(75, 23);
            this.BtnPlayVid.TabIndex = 21;
            this.BtnPlayVid.Text = "Play Video";
            this.BtnPlayVid.UseVisualStyleBackColor = true;
            this.BtnPlayVid.Click += new System.EventHandler(this.BtnPlayVid_Click);
            // 
            // StopBtn
            // 
            this.StopBtn.Location = new System.Drawing.Point(679, 474);
            this.StopBtn.Name = "StopBtn";
            this.StopBtn.Size = new System.Drawing.Size(102, 58);
            this.StopBtn.TabIndex = 27;
            this.StopBtn.Text = "STOP";
            this.StopBtn.UseVisualStyleBackColor = true;
            this.StopBtn.Visible = false;
            this.StopBtn.Click += new System.EventHandler(this.StopBtn_Click);
            // 
            // CodecBox
            // 
            this.CodecBox.FormattingEnabled = true;
            this.CodecBox.Items.AddRange(new object[] {
            "DIV4",
            "DIVX",
            "WMV2",
            "XVID"});
            this.CodecBox.Location = new System.Drawing.Point(576, 593);
            this.CodecBox.Name = "CodecBox";
            this.CodecBox.Size = new System.Drawing.Size(75, 21);
            this.CodecBox.TabIndex = 28;
            // 
            // InterpolationBox
            // 
            this.InterpolationBox.FormattingEnabled = true;
            this.InterpolationBox.Items.AddRange(new object[] {
            "Area",
            "Cubic",
            "Linear",
            "Nearest"});
            this.InterpolationBox.Location = new System.Drawing.Point(657, 593);
            this.InterpolationBox.Name = "InterpolationBox";
            this.InterpolationBox.Size = new System.Drawing.Size(75, 21);
            this.InterpolationBox.TabIndex = 29;
            // 
            // BrightErrosLed
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(919, 628);
            this.Controls.Add(this.InterpolationBox);
            this.Controls.Add(this.CodecBox);
            this.Controls.Add(this.StopBtn);
            this.Controls.Add(this.BtnPlayVid);
            this.Controls.Add(this.DefaultColorBtn);
            this.Controls.Add(this.ShowLinesBtn);
            this.Controls.Add(this.BlueBtn);
            this.Controls.Add(this.RedBtn);
            this.Controls.Add(this.GreenBtn);
            this.Controls.Add(this.SaveImgBtn);
            this.Controls.Add(this.SaveChBtn);
            this.Controls.Add(this.OpenBtn);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.VideoBtn);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.VerticalLinesBox);
            this.Controls.Add(this.HorizontalLinesBox);
            this.Controls.Add(this.OkBtn);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.HeightText);
            this.Controls.Add(this.WidthText);
            this.Controls.Add(this.FullScreenBtn);
            this.Controls.Add(this.BrightnessLabel);
            this.Controls.Add(this.BrightnessValue);
            this.Controls.Add(this.BrightnessIntensity);
            this.Controls.Add(this.MainScreen);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "BrightErrosLed";
            this.Text = "BrightErrosLed";
            ((System.ComponentModel.ISupportInitialize)this.MainScreen).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.BrightnessIntensity).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }

}
