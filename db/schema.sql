-- Tables and columns the data layer uses, typed as its SqlParameters give them.
-- Columns that the code orders by but never writes are numbered by IDENTITY.
CREATE TABLE SOLLAZO_Grade (
    g_id uniqueidentifier PRIMARY KEY,
    g_name nvarchar(50),
    g_index int IDENTITY(1,1),
    g_sort int,
    g_cdate datetime,
    g_udate datetime
);

CREATE TABLE SOLLAZO_Team (
    tm_id uniqueidentifier PRIMARY KEY,
    tm_gid uniqueidentifier,
    tm_name nvarchar(50),
    tm_index int IDENTITY(1,1),
    tm_sort int,
    tm_cdate datetime,
    tm_udate datetime
);

CREATE TABLE SOLLAZO_Book (
    b_id uniqueidentifier PRIMARY KEY,
    b_tid uniqueidentifier,
    b_name nvarchar(50),
    b_index int IDENTITY(1,1),
    b_sort int,
    b_cdate datetime,
    b_udate datetime
);

CREATE TABLE SOLLAZO_QB_Type (
    t_id uniqueidentifier PRIMARY KEY,
    t_bid uniqueidentifier,
    t_name nvarchar(50),
    t_index int IDENTITY(1,1),
    t_note nvarchar(100)
);

CREATE TABLE SOLLAZO_QB_ChoiceQuestion (
    cq_id uniqueidentifier PRIMARY KEY,
    cq_tid uniqueidentifier REFERENCES SOLLAZO_QB_Type (t_id),
    cq_type int,
    cq_title nvarchar(4000),
    cq_number int IDENTITY(1,1),
    cq_sort int,
    cq_value float
);

CREATE TABLE SOLLAZO_QB_Option (
    qo_id uniqueidentifier PRIMARY KEY,
    qo_cpid uniqueidentifier,
    qo_option nvarchar(150),
    qo_numnber int IDENTITY(1,1),
    qo_sort int,
    qo_answer bit
);

CREATE TABLE SOLLAZO_TestPapers (
    tp_id uniqueidentifier PRIMARY KEY,
    tp_name nvarchar(50),
    tp_note nvarchar(400),
    tp_number int IDENTITY(1,1)
);

CREATE TABLE SOLLAZO_ChoiceQuestion (
    cq_id uniqueidentifier PRIMARY KEY,
    cq_tpid uniqueidentifier,
    cq_type int,
    cq_title nvarchar(4000),
    cq_number int IDENTITY(1,1),
    cq_sort int,
    cq_value float
);

CREATE TABLE SOLLAZO_Option (
    o_id uniqueidentifier PRIMARY KEY,
    o_cpid uniqueidentifier,
    o_option nvarchar(150),
    o_numnber int IDENTITY(1,1),
    o_sort int,
    o_answer bit
);

CREATE TABLE SOLLAZO_TestItem (
    ti_id uniqueidentifier PRIMARY KEY,
    ti_name nvarchar(50),
    ti_time int,
    ti_tpid uniqueidentifier,
    ti_pass int,
    ti_note nvarchar(500)
);

CREATE TABLE SOLLAZO_ChoiceQuestion_Copy (
    cqc_id uniqueidentifier PRIMARY KEY,
    cqc_tiid uniqueidentifier,
    cqc_type int,
    cqc_title nvarchar(4000),
    cqc_number int,
    cqc_sort int,
    cqc_value float
);

CREATE TABLE SOLLAZO_Option_Copy (
    oc_id uniqueidentifier PRIMARY KEY,
    oc_cpid uniqueidentifier,
    oc_option nvarchar(150),
    oc_numnber int,
    oc_sort int,
    oc_answer bit
);

CREATE TABLE SOLLAZO_TestEmployee (
    tr_id uniqueidentifier PRIMARY KEY,
    tr_tiid uniqueidentifier,
    tr_name nvarchar(50),
    tr_sex nvarchar(2),
    tr_idnumber nvarchar(50),
    tr_tnumber nvarchar(50),
    tr_correct int,
    tr_error int,
    tr_sum float,
    tr_score float,
    tr_isComplete bit
);

CREATE TABLE SOLLAZO_ChoiceQuestion_Result (
    cqr_id uniqueidentifier PRIMARY KEY,
    cqr_trid uniqueidentifier,
    cqr_cqcid uniqueidentifier,
    cqr_number int IDENTITY(1,1)
);

CREATE TABLE SOLLAZO_Option_Result (
    or_id uniqueidentifier PRIMARY KEY,
    or_cqrid uniqueidentifier,
    or_ocid uniqueidentifier,
    or_answer bit
);

CREATE TABLE SOLLAZO_TestUser (
    tu_id uniqueidentifier PRIMARY KEY,
    tu_name nvarchar(50),
    tu_index int IDENTITY(1,1),
    tu_pass nvarchar(100),
    tu_user nvarchar(50),
    tu_cdate datetime,
    tu_udate datetime
);

CREATE TABLE SOLLAZO_User (
    u_id uniqueidentifier PRIMARY KEY,
    u_name nvarchar(50),
    u_user nvarchar(50),
    u_pass nvarchar(100)
);
