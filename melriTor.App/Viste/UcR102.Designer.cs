using System.ComponentModel;
using melriTor.App.Servizi;

namespace melriTor.App.Viste;

partial class UcR102
{
    private System.ComponentModel.IContainer? components = null;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Component Designer generated code

    // ReSharper disable once InconsistentNaming
    private void InitializeComponent()
    {
        this.lblTitolo = new System.Windows.Forms.Label();
        this.pnlSinistra = new System.Windows.Forms.Panel();
        this.grpElemento = new System.Windows.Forms.GroupBox();
        this.tlpElemento = new System.Windows.Forms.TableLayoutPanel();
        this.lblTipo = new System.Windows.Forms.Label();
        this.cboTipoElemento = new System.Windows.Forms.ComboBox();
        this.lblPiano = new System.Windows.Forms.Label();
        this.cboPiano = new System.Windows.Forms.ComboBox();
        this.lblFiloIn = new System.Windows.Forms.Label();
        this.txtFiloIn = new System.Windows.Forms.TextBox();
        this.lblFiloFin = new System.Windows.Forms.Label();
        this.txtFiloFin = new System.Windows.Forms.TextBox();
        this.lblNumero = new System.Windows.Forms.Label();
        this.txtNumero = new System.Windows.Forms.TextBox();
        this.chkTabulato = new System.Windows.Forms.CheckBox();
        this.btnCerca = new System.Windows.Forms.Button();
        this.split = new System.Windows.Forms.SplitContainer();
        this.picPianta = new System.Windows.Forms.PictureBox();
        this.pgTrave = new System.Windows.Forms.PropertyGrid();
        this.pnlSinistra.SuspendLayout();
        this.grpElemento.SuspendLayout();
        this.tlpElemento.SuspendLayout();
        ((ISupportInitialize)(this.split)).BeginInit();
        this.split.Panel1.SuspendLayout();
        this.split.Panel2.SuspendLayout();
        this.split.SuspendLayout();
        ((ISupportInitialize)(this.picPianta)).BeginInit();
        this.SuspendLayout();
        // 
        // lblTitolo
        // 
        this.lblTitolo.Dock = System.Windows.Forms.DockStyle.Top;
        this.lblTitolo.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
        this.lblTitolo.Location = new System.Drawing.Point(0, 0);
        this.lblTitolo.Name = "lblTitolo";
        this.lblTitolo.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
        this.lblTitolo.Size = new System.Drawing.Size(900, 36);
        this.lblTitolo.TabIndex = 0;
        this.lblTitolo.Text = "Procedura assistita punto F — Relazione 10.2";
        this.lblTitolo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // pnlSinistra
        // 
        this.pnlSinistra.Controls.Add(this.grpElemento);
        this.pnlSinistra.Dock = System.Windows.Forms.DockStyle.Left;
        this.pnlSinistra.Location = new System.Drawing.Point(0, 36);
        this.pnlSinistra.Name = "pnlSinistra";
        this.pnlSinistra.Padding = new System.Windows.Forms.Padding(8);
        this.pnlSinistra.Size = new System.Drawing.Size(260, 464);
        this.pnlSinistra.TabIndex = 1;
        // 
        // grpElemento
        // 
        this.grpElemento.Controls.Add(this.tlpElemento);
        this.grpElemento.Dock = System.Windows.Forms.DockStyle.Top;
        this.grpElemento.Location = new System.Drawing.Point(8, 8);
        this.grpElemento.Name = "grpElemento";
        this.grpElemento.Size = new System.Drawing.Size(244, 270);
        this.grpElemento.TabIndex = 0;
        this.grpElemento.TabStop = false;
        this.grpElemento.Text = "Individua elemento strutturale";
        // 
        // tlpElemento
        // 
        this.tlpElemento.ColumnCount = 2;
        this.tlpElemento.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
        this.tlpElemento.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tlpElemento.Controls.Add(this.lblTipo, 0, 0);
        this.tlpElemento.Controls.Add(this.cboTipoElemento, 1, 0);
        this.tlpElemento.Controls.Add(this.lblPiano, 0, 1);
        this.tlpElemento.Controls.Add(this.cboPiano, 1, 1);
        this.tlpElemento.Controls.Add(this.lblFiloIn, 0, 2);
        this.tlpElemento.Controls.Add(this.txtFiloIn, 1, 2);
        this.tlpElemento.Controls.Add(this.lblFiloFin, 0, 3);
        this.tlpElemento.Controls.Add(this.txtFiloFin, 1, 3);
        this.tlpElemento.Controls.Add(this.lblNumero, 0, 4);
        this.tlpElemento.Controls.Add(this.txtNumero, 1, 4);
        this.tlpElemento.Controls.Add(this.chkTabulato, 0, 5);
        this.tlpElemento.Controls.Add(this.btnCerca, 1, 6);
        this.tlpElemento.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tlpElemento.Location = new System.Drawing.Point(3, 19);
        this.tlpElemento.Name = "tlpElemento";
        this.tlpElemento.RowCount = 7;
        this.tlpElemento.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
        this.tlpElemento.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
        this.tlpElemento.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
        this.tlpElemento.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
        this.tlpElemento.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
        this.tlpElemento.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
        this.tlpElemento.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
        this.tlpElemento.Size = new System.Drawing.Size(238, 248);
        this.tlpElemento.TabIndex = 0;
        // 
        // lblTipo
        // 
        this.lblTipo.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.lblTipo.AutoSize = true;
        this.lblTipo.Name = "lblTipo";
        this.lblTipo.Text = "Tipo";
        // 
        // cboTipoElemento
        // 
        this.cboTipoElemento.Dock = System.Windows.Forms.DockStyle.Fill;
        this.cboTipoElemento.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cboTipoElemento.Name = "cboTipoElemento";
        this.cboTipoElemento.TabIndex = 0;
        // 
        // lblPiano
        // 
        this.lblPiano.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.lblPiano.AutoSize = true;
        this.lblPiano.Name = "lblPiano";
        this.lblPiano.Text = "Piano";
        // 
        // cboPiano
        // 
        this.cboPiano.Dock = System.Windows.Forms.DockStyle.Fill;
        this.cboPiano.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cboPiano.Name = "cboPiano";
        this.cboPiano.TabIndex = 1;
        this.cboPiano.SelectedIndexChanged += new System.EventHandler(this.cboPiano_SelectedIndexChanged);
        // 
        // lblFiloIn
        // 
        this.lblFiloIn.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.lblFiloIn.AutoSize = true;
        this.lblFiloIn.Name = "lblFiloIn";
        this.lblFiloIn.Text = "Filo iniziale";
        // 
        // txtFiloIn
        // 
        this.txtFiloIn.Dock = System.Windows.Forms.DockStyle.Fill;
        this.txtFiloIn.Name = "txtFiloIn";
        this.txtFiloIn.TabIndex = 2;
        // 
        // lblFiloFin
        // 
        this.lblFiloFin.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.lblFiloFin.AutoSize = true;
        this.lblFiloFin.Name = "lblFiloFin";
        this.lblFiloFin.Text = "Filo finale";
        // 
        // txtFiloFin
        // 
        this.txtFiloFin.Dock = System.Windows.Forms.DockStyle.Fill;
        this.txtFiloFin.Name = "txtFiloFin";
        this.txtFiloFin.TabIndex = 3;
        // 
        // lblNumero
        // 
        this.lblNumero.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.lblNumero.AutoSize = true;
        this.lblNumero.Name = "lblNumero";
        this.lblNumero.Text = "Elem. num.";
        // 
        // txtNumero
        // 
        this.txtNumero.Dock = System.Windows.Forms.DockStyle.Fill;
        this.txtNumero.Name = "txtNumero";
        this.txtNumero.TabIndex = 4;
        // 
        // chkTabulato
        // 
        this.chkTabulato.AutoSize = true;
        this.chkTabulato.Checked = true;
        this.chkTabulato.CheckState = System.Windows.Forms.CheckState.Checked;
        this.tlpElemento.SetColumnSpan(this.chkTabulato, 2);
        this.chkTabulato.Name = "chkTabulato";
        this.chkTabulato.TabIndex = 5;
        this.chkTabulato.Text = "cerca anche il tabulato di verifica CDS";
        this.chkTabulato.UseVisualStyleBackColor = true;
        // 
        // btnCerca
        // 
        this.btnCerca.Dock = System.Windows.Forms.DockStyle.Fill;
        this.btnCerca.Name = "btnCerca";
        this.btnCerca.TabIndex = 6;
        this.btnCerca.Text = "Cerca elemento";
        this.btnCerca.UseVisualStyleBackColor = true;
        this.btnCerca.Click += new System.EventHandler(this.btnCerca_Click);
        // 
        // split
        // 
        this.split.Dock = System.Windows.Forms.DockStyle.Fill;
        this.split.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
        this.split.Location = new System.Drawing.Point(260, 36);
        this.split.Name = "split";
        // 
        // split.Panel1
        // 
        this.split.Panel1.Controls.Add(this.picPianta);
        // 
        // split.Panel2
        // 
        this.split.Panel2.Controls.Add(this.pgTrave);
        this.split.Size = new System.Drawing.Size(640, 464);
        this.split.SplitterDistance = 380;
        this.split.TabIndex = 2;
        // 
        // picPianta
        // 
        this.picPianta.BackColor = System.Drawing.SystemColors.Window;
        this.picPianta.Dock = System.Windows.Forms.DockStyle.Fill;
        this.picPianta.Location = new System.Drawing.Point(0, 0);
        this.picPianta.Name = "picPianta";
        this.picPianta.Size = new System.Drawing.Size(380, 464);
        this.picPianta.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
        this.picPianta.TabIndex = 0;
        this.picPianta.TabStop = false;
        // 
        // pgTrave
        // 
        this.pgTrave.Dock = System.Windows.Forms.DockStyle.Fill;
        this.pgTrave.Location = new System.Drawing.Point(0, 0);
        this.pgTrave.Name = "pgTrave";
        this.pgTrave.Size = new System.Drawing.Size(256, 464);
        this.pgTrave.TabIndex = 0;
        this.pgTrave.ToolbarVisible = false;
        // 
        // UcR102
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.split);
        this.Controls.Add(this.pnlSinistra);
        this.Controls.Add(this.lblTitolo);
        this.Name = "UcR102";
        this.Size = new System.Drawing.Size(900, 500);
        this.pnlSinistra.ResumeLayout(false);
        this.grpElemento.ResumeLayout(false);
        this.tlpElemento.ResumeLayout(false);
        this.tlpElemento.PerformLayout();
        this.split.Panel1.ResumeLayout(false);
        this.split.Panel2.ResumeLayout(false);
        ((ISupportInitialize)(this.split)).EndInit();
        this.split.ResumeLayout(false);
        ((ISupportInitialize)(this.picPianta)).EndInit();
        this.ResumeLayout(false);
    }

    #endregion

    private Label lblTitolo;
    private Panel pnlSinistra;
    private GroupBox grpElemento;
    private TableLayoutPanel tlpElemento;
    private Label lblTipo;
    private ComboBox cboTipoElemento;
    private Label lblPiano;
    private ComboBox cboPiano;
    private Label lblFiloIn;
    private TextBox txtFiloIn;
    private Label lblFiloFin;
    private TextBox txtFiloFin;
    private Label lblNumero;
    private TextBox txtNumero;
    private CheckBox chkTabulato;
    private Button btnCerca;
    private SplitContainer split;
    private PictureBox picPianta;
    private PropertyGrid pgTrave;
}
