-- Demo data for a manual try (bash start.sh --demo, on a new database file): a grade, class and
-- book with two chapters of questions; test user demo / demo; an exam of two questions (worth
-- 2 and 3) with candidate ticket number 10001.
INSERT INTO SOLLAZO_Grade (g_id, g_name, g_sort, g_cdate, g_udate) VALUES ('11111111-0000-0000-0000-000000000001', '一年级', 1, '2026-01-01 00:00:00.000', '2026-01-01 00:00:00.000');
INSERT INTO SOLLAZO_Team (tm_id, tm_gid, tm_name, tm_sort, tm_cdate, tm_udate) VALUES ('11111111-0000-0000-0000-000000000002', '11111111-0000-0000-0000-000000000001', '一班', 1, '2026-01-01 00:00:00.000', '2026-01-01 00:00:00.000');
INSERT INTO SOLLAZO_Book (b_id, b_tid, b_name, b_sort, b_cdate, b_udate) VALUES ('11111111-0000-0000-0000-000000000003', '11111111-0000-0000-0000-000000000002', '数学', 1, '2026-01-01 00:00:00.000', '2026-01-01 00:00:00.000');
INSERT INTO SOLLAZO_QB_Type (t_id, t_bid, t_name, t_note) VALUES ('11111111-0000-0000-0000-000000000004', '11111111-0000-0000-0000-000000000003', '加法', '');
INSERT INTO SOLLAZO_QB_Type (t_id, t_bid, t_name, t_note) VALUES ('11111111-0000-0000-0000-000000000005', '11111111-0000-0000-0000-000000000003', '减法', '');
INSERT INTO SOLLAZO_QB_ChoiceQuestion (cq_id, cq_tid, cq_type, cq_title, cq_sort, cq_value) VALUES ('22222222-0000-0000-0000-000000000001', '11111111-0000-0000-0000-000000000004', 2, '1 + 1 = ?', 1, 2);
INSERT INTO SOLLAZO_QB_Option (qo_id, qo_cpid, qo_option, qo_sort, qo_answer) VALUES ('22222222-0000-0000-0000-000000000011', '22222222-0000-0000-0000-000000000001', '2', 100, 1);
INSERT INTO SOLLAZO_QB_Option (qo_id, qo_cpid, qo_option, qo_sort, qo_answer) VALUES ('22222222-0000-0000-0000-000000000012', '22222222-0000-0000-0000-000000000001', '3', 100, 0);
INSERT INTO SOLLAZO_QB_ChoiceQuestion (cq_id, cq_tid, cq_type, cq_title, cq_sort, cq_value) VALUES ('22222222-0000-0000-0000-000000000002', '11111111-0000-0000-0000-000000000005', 3, '哪些等于 1？', 1, 3);
INSERT INTO SOLLAZO_QB_Option (qo_id, qo_cpid, qo_option, qo_sort, qo_answer) VALUES ('22222222-0000-0000-0000-000000000021', '22222222-0000-0000-0000-000000000002', '2 - 1', 100, 1);
INSERT INTO SOLLAZO_QB_Option (qo_id, qo_cpid, qo_option, qo_sort, qo_answer) VALUES ('22222222-0000-0000-0000-000000000022', '22222222-0000-0000-0000-000000000002', '3 - 2', 100, 1);
INSERT INTO SOLLAZO_QB_Option (qo_id, qo_cpid, qo_option, qo_sort, qo_answer) VALUES ('22222222-0000-0000-0000-000000000023', '22222222-0000-0000-0000-000000000002', '3 - 1', 100, 0);
INSERT INTO SOLLAZO_TestUser (tu_id, tu_name, tu_pass, tu_user, tu_cdate, tu_udate) VALUES ('33333333-0000-0000-0000-000000000001', '演示用户', 'demo', 'demo', '2026-01-01 00:00:00.000', '2026-01-01 00:00:00.000');
INSERT INTO SOLLAZO_TestPapers (tp_id, tp_name, tp_note) VALUES ('44444444-0000-0000-0000-000000000001', '演示试卷', '');
INSERT INTO SOLLAZO_TestItem (ti_id, ti_name, ti_time, ti_tpid, ti_pass, ti_note) VALUES ('44444444-0000-0000-0000-000000000002', '演示考试', 30, '44444444-0000-0000-0000-000000000001', 3, '');
INSERT INTO SOLLAZO_ChoiceQuestion_Copy (cqc_id, cqc_tiid, cqc_type, cqc_title, cqc_number, cqc_sort, cqc_value) VALUES ('55555555-0000-0000-0000-000000000001', '44444444-0000-0000-0000-000000000002', 2, '1 + 1 = ?', 1, 1, 2);
INSERT INTO SOLLAZO_Option_Copy (oc_id, oc_cpid, oc_option, oc_numnber, oc_sort, oc_answer) VALUES ('55555555-0000-0000-0000-000000000011', '55555555-0000-0000-0000-000000000001', '2', 1, 100, 1);
INSERT INTO SOLLAZO_Option_Copy (oc_id, oc_cpid, oc_option, oc_numnber, oc_sort, oc_answer) VALUES ('55555555-0000-0000-0000-000000000012', '55555555-0000-0000-0000-000000000001', '3', 2, 100, 0);
INSERT INTO SOLLAZO_ChoiceQuestion_Copy (cqc_id, cqc_tiid, cqc_type, cqc_title, cqc_number, cqc_sort, cqc_value) VALUES ('55555555-0000-0000-0000-000000000002', '44444444-0000-0000-0000-000000000002', 3, '哪些等于 1？', 2, 2, 3);
INSERT INTO SOLLAZO_Option_Copy (oc_id, oc_cpid, oc_option, oc_numnber, oc_sort, oc_answer) VALUES ('55555555-0000-0000-0000-000000000021', '55555555-0000-0000-0000-000000000002', '2 - 1', 1, 100, 1);
INSERT INTO SOLLAZO_Option_Copy (oc_id, oc_cpid, oc_option, oc_numnber, oc_sort, oc_answer) VALUES ('55555555-0000-0000-0000-000000000022', '55555555-0000-0000-0000-000000000002', '3 - 2', 2, 100, 1);
INSERT INTO SOLLAZO_Option_Copy (oc_id, oc_cpid, oc_option, oc_numnber, oc_sort, oc_answer) VALUES ('55555555-0000-0000-0000-000000000023', '55555555-0000-0000-0000-000000000002', '3 - 1', 3, 100, 0);
INSERT INTO SOLLAZO_TestEmployee (tr_id, tr_tiid, tr_name, tr_sex, tr_idnumber, tr_tnumber, tr_correct, tr_error, tr_sum, tr_score, tr_isComplete) VALUES ('66666666-0000-0000-0000-000000000001', '44444444-0000-0000-0000-000000000002', '张三', '男', '110000200001010000', '10001', 0, 0, 0, 0, 0);
