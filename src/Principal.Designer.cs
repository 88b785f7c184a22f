namespace PosInstaladorNuvem
{
    partial class Principal
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Principal));
            this.panelPrincipal = new System.Windows.Forms.Panel();
            this.textBoxRaizDW = new System.Windows.Forms.TextBox();
            this.lblDirRaizDW = new System.Windows.Forms.Label();
            this.textBoxRaizTBNET = new System.Windows.Forms.TextBox();
            this.lblDirRaizTBNET = new System.Windows.Forms.Label();
            this.textBoxRaizTB = new System.Windows.Forms.TextBox();
            this.lblDirRaizTB = new System.Windows.Forms.Label();
            this.lblTitulo = new System.Windows.Forms.Label();
            this.executar = new System.Windows.Forms.Button();
            this.btnAlterar = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panelPrincipal.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelPrincipal
            // 
            this.panelPrincipal.Controls.Add(this.textBoxRaizDW);
            this.panelPrincipal.Controls.Add(this.lblDirRaizDW);
            this.panelPrincipal.Controls.Add(this.textBoxRaizTBNET);
            this.panelPrincipal.Controls.Add(this.lblDirRaizTBNET);
            this.panelPrincipal.Controls.Add(this.textBoxRaizTB);
            this.panelPrincipal.Controls.Add(this.lblDirRaizTB);
            this.panelPrincipal.Enabled = false;
            this.panelPrincipal.Location = new System.Drawing.Point(9, 32);
            this.panelPrincipal.Name = "panelPrincipal";
            this.panelPrincipal.Size = new System.Drawing.Size(571, 157);
            this.panelPrincipal.TabIndex = 0;
            // 
            // textBoxRaizDW
            // 
            this.textBoxRaizDW.Location = new System.Drawing.Point(185, 96);
            this.textBoxRaizDW.Name = "textBoxRaizDW";
            this.textBoxRaizDW.Size = new System.Drawing.Size(377, 20);
            this.textBoxRaizDW.TabIndex = 4;
            // 
            // lblDirRaizDW
            // 
            this.lblDirRaizDW.AutoSize = true;
            this.lblDirRaizDW.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDirRaizDW.Location = new System.Drawing.Point(28, 95);
            this.lblDirRaizDW.Name = "lblDirRaizDW";
            this.lblDirRaizDW.Size = new System.Drawing.Size(144, 19);
            this.lblDirRaizDW.TabIndex = 4;
            this.lblDirRaizDW.Text = "Diretório raiz DW:";
            // 
            // textBoxRaizTBNET
            // 
            this.textBoxRaizTBNET.Location = new System.Drawing.Point(185, 61);
            this.textBoxRaizTBNET.Name = "textBoxRaizTBNET";
            this.textBoxRaizTBNET.Size = new System.Drawing.Size(377, 20);
            this.textBoxRaizTBNET.TabIndex = 3;
            // 
            // lblDirRaizTBNET
            // 
            this.lblDirRaizTBNET.AutoSize = true;
            this.lblDirRaizTBNET.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDirRaizTBNET.Location = new System.Drawing.Point(3, 60);
            this.lblDirRaizTBNET.Name = "lblDirRaizTBNET";
            this.lblDirRaizTBNET.Size = new System.Drawing.Size(170, 19);
            this.lblDirRaizTBNET.TabIndex = 2;
            this.lblDirRaizTBNET.Text = "Diretório raiz TBNET:";
            // 
            // textBoxRaizTB
            // 
            this.textBoxRaizTB.Location = new System.Drawing.Point(185, 25);
            this.textBoxRaizTB.Name = "textBoxRaizTB";
            this.textBoxRaizTB.Size = new System.Drawing.Size(377, 20);
            this.textBoxRaizTB.TabIndex = 2;
            // 
            // lblDirRaizTB
            // 
            this.lblDirRaizTB.AutoSize = true;
            this.lblDirRaizTB.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDirRaizTB.Location = new System.Drawing.Point(35, 25);
            this.lblDirRaizTB.Name = "lblDirRaizTB";
            this.lblDirRaizTB.Size = new System.Drawing.Size(139, 19);
            this.lblDirRaizTB.TabIndex = 0;
            this.lblDirRaizTB.Text = "Diretório raiz TB:";
            // 
            // lblTitulo
            // 
            this.lblTitulo.AutoSize = true;
            this.lblTitulo.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitulo.Location = new System.Drawing.Point(138, 4);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new System.Drawing.Size(313, 24);
            this.lblTitulo.TabIndex = 6;
            this.lblTitulo.Text = "Confirme os diretórios raizes. ";
            // 
            // executar
            // 
            this.executar.BackColor = System.Drawing.Color.White;
            this.executar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.executar.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.executar.ForeColor = System.Drawing.Color.Green;
            this.executar.Location = new System.Drawing.Point(591, 75);
            this.executar.Name = "executar";
            this.executar.Size = new System.Drawing.Size(123, 37);
            this.executar.TabIndex = 1;
            this.executar.Text = "Executar";
            this.executar.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.executar.UseVisualStyleBackColor = false;
            this.executar.Click += new System.EventHandler(this.executar_Click);
            // 
            // btnAlterar
            // 
            this.btnAlterar.BackColor = System.Drawing.Color.White;
            this.btnAlterar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAlterar.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAlterar.Location = new System.Drawing.Point(591, 30);
            this.btnAlterar.Name = "btnAlterar";
            this.btnAlterar.Size = new System.Drawing.Size(123, 37);
            this.btnAlterar.TabIndex = 7;
            this.btnAlterar.Text = "Alterar";
            this.btnAlterar.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnAlterar.UseVisualStyleBackColor = false;
            this.btnAlterar.Click += new System.EventHandler(this.btnAlterar_Click);
            // 
            // label3
            // 
            this.label3.AllowDrop = true;
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(26, 235);
            this.label3.MaximumSize = new System.Drawing.Size(550, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(537, 26);
            this.label3.TabIndex = 9;
            this.label3.Text = "- Esse executável auxilia após a instalação tanto do TB ou DW que cada cliente te" +
                "rá seus diretórios certos para cada cliente específico da solução “Nuvem”.";
            this.label3.UseWaitCursor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(24, 209);
            this.label2.MaximumSize = new System.Drawing.Size(550, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(543, 26);
            this.label2.TabIndex = 8;
            this.label2.Text = "- Importante confirmar se os diretórios raízes das instalações estão corretos. Ca" +
                "so não esteja clique em “Alterar” e após alterá-los clique em “Executar” para fi" +
                "nalizar o processo.";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(250, 190);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(69, 16);
            this.label1.TabIndex = 10;
            this.label1.Text = "Atenção!";
            // 
            // Principal
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(724, 273);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnAlterar);
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.executar);
            this.Controls.Add(this.panelPrincipal);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Principal";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "GARMETIX - Pós Instalador TB, TBNET e DW Nuvem.";
            this.panelPrincipal.ResumeLayout(false);
            this.panelPrincipal.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panelPrincipal;
        private System.Windows.Forms.Button executar;
        private System.Windows.Forms.Label lblDirRaizTB;
        private System.Windows.Forms.TextBox textBoxRaizDW;
        private System.Windows.Forms.Label lblDirRaizDW;
        private System.Windows.Forms.TextBox textBoxRaizTBNET;
        private System.Windows.Forms.Label lblDirRaizTBNET;
        private System.Windows.Forms.TextBox textBoxRaizTB;
        private System.Windows.Forms.Label lblTitulo;
        private System.Windows.Forms.Button btnAlterar;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
    }
}
